using UnityEngine;

public class OnClickBolsa : MonoBehaviour
{
    [SerializeField]
    private GameObject obj;
    [SerializeField]
    private GameObject modelo;

    private ToolSelecter Tools;






    [SerializeField]
    private int vidas;
    private int maxVida;
    [SerializeField]
    private float alpha=0.9f;
    private float restadorAlpha; //para restar a la variable al
    [SerializeField]
    private AudioClip clip1;
    [SerializeField]
    private AudioClip clip2;

   
    void Start()
    {
        Tools = ToolSelecter.getInstance();
        modelo.GetComponent<Renderer>().material.color = new UnityEngine.Color(1, 1, 1, alpha);

        // Fade step per cut. With alpha 0.9 and 3 vidas, each cut removes 0.3 and reaches 0 on the
        // third.
        restadorAlpha = alpha /vidas;
        maxVida = vidas;
    }

    // Update is called once per frame
    void Update()
    {
        if (vidas == 0)
        {
            
            // Hides the bag and refills it to its starting vidas and alpha for its next appearance.
            // The fade step computed in Start is kept.
            obj.SetActive(false);
            vidas = maxVida; alpha = restadorAlpha * maxVida;
            modelo.GetComponent<Renderer>().material.color = new UnityEngine.Color(1, 1, 1, alpha);
        }
    }

    void OnMouseOver()
    {
        // True only on the frame the button is pressed, so each click counts as one cut.
        if (Input.GetMouseButtonDown(0))
        {
            if (Tools.getTijera())
            {
                AudioSource.PlayClipAtPoint(clip1, obj.transform.position);
                vidas--;
                alpha -= restadorAlpha;
                
                modelo.GetComponent<Renderer>().material.color = new UnityEngine.Color(1, 1, 1, alpha);
            }
            else
            {
                obj.GetComponent<AudioSource>().PlayOneShot(clip2);
            }
        }
    }
}
