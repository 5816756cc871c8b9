/*
 * Moves obj back and forth along x, and hides it when it is clicked while ToolSelecter's
 * getBotiquin is true.
 */
using UnityEngine;

public class OnClickCigarrillo : MonoBehaviour
{
    [SerializeField]
    private GameObject obj;
    [SerializeField]
    private float speed;
    private Rigidbody fisic;

    [SerializeField]
    private float maxpos;
    [SerializeField]
    private float minpos;

    private ToolSelecter Tools;
    [SerializeField]
    private AudioClip clip1;
    [SerializeField]
    private AudioClip clip2;

    // Start is called before the first frame update
    void Start()
    {
        fisic = obj.GetComponent<Rigidbody>();
        Tools = ToolSelecter.getInstance();
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 pos = obj.transform.position;
        // Velocity is set only after obj passes a bound: below minpos it is sent right at speed,
        // above maxpos it is sent left. Between the bounds it keeps whatever velocity it has, so
        // an object starting at rest inside them does not move.
        if (pos.x<minpos)
        {
            fisic.velocity = new Vector3(speed,0,0);
        }
        else if(obj.transform.position.x> maxpos){
            fisic.velocity = new Vector3(-speed,0,0);
        }
    }

    void OnMouseOver()
    {
        if (Input.GetMouseButtonDown(0))
        {
            if (Tools.getBotiquin())
            {
                AudioSource.PlayClipAtPoint(clip1, obj.transform.position);
                UnityEngine.Debug.Log("Herramienta Correcta");
                obj.SetActive(false);
            }
            else
            {
                obj.GetComponent<AudioSource>().PlayOneShot(clip2);
            }
        }
    }
}
