/*
 * Fades obj while it is dragged with getPanio true. When its vidas reach zero it is hidden and
 * refilled to full for its next appearance.
 */
using UnityEngine;

public class OnClickPetroleo : MonoBehaviour
{
    [SerializeField]
    private GameObject obj;

    private ToolSelecter Tools;
    private int vidas;
    [SerializeField]
    private int maxVida;
    [SerializeField]
    private float alpha;
    private float restadorAlpha; //para restar a la variable al
    [SerializeField]
    private AudioClip clip1;
    [SerializeField]
    private AudioClip clip2;
    private bool sound = false;



    void Start()
    {
        vidas = maxVida;
        UnityEngine.Debug.Log(vidas + "/" + maxVida);
        Tools = ToolSelecter.getInstance();
        obj.GetComponent<Renderer>().material.color = new UnityEngine.Color(1, 1, 1, alpha);

        // Fade step per vida: alpha 0.9 and maxVida 30 give 0.03, so obj turns clear after 30 drag
        // frames.
        restadorAlpha = alpha / vidas;
    }

    // Update is called once per frame
    void Update()
    {
        if (vidas == 0)
        {

            obj.SetActive(false);
            vidas = maxVida;
            alpha = restadorAlpha * maxVida;
            obj.GetComponent<Renderer>().material.color = new UnityEngine.Color(1, 1, 1, alpha);
        }
    }


    /// <summary>
    /// OnMouseDrag runs every frame the button is held, so each frame removes one vida. clip1 plays
    /// once per run of correct-tool drags, because only a wrong-tool drag clears sound. clip2 plays
    /// on every wrong-tool frame.
    /// </summary>
    void OnMouseDrag()
    {
        if (Tools.getPanio())
        {
            vidas--;
            alpha -= restadorAlpha;
            obj.GetComponent<Renderer>().material.color = new UnityEngine.Color(1, 1, 1, alpha);
            if (!sound)
            {
                gameObject.GetComponent<AudioSource>().PlayOneShot(clip1);
                sound = true;
            }
        }
        else
        {
            gameObject.GetComponent<AudioSource>().PlayOneShot(clip2);
            sound = false;
        }

    }
}
