/*
 * A click on this object while getMano is true counts one hit on the eel's EelBehaviours;
 * otherwise it plays clip1.
 */
using UnityEngine;

public class OnClickEel : MonoBehaviour
{
    [SerializeField]
    private GameObject obj;
    
    private ToolSelecter Tools;
    private EelBehaviours behaviours;



    [SerializeField]
    private AudioClip clip1;

    void Start()
    {
        Tools = ToolSelecter.getInstance();
        behaviours = obj.GetComponent<EelBehaviours>();
    }

    void OnMouseOver()
    {
        // GetMouseButtonDown is true only on the frame of the press, so holding the button counts
        // once.
        if (Input.GetMouseButtonDown(0))
        {
            if (Tools.getMano())
            {
                behaviours.TakeDamage();
            }
            else
            {
                GetComponent<AudioSource>().PlayOneShot(clip1);
            }
        }
    }

}
