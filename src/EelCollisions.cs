using UnityEngine;

public class EelCollisions : MonoBehaviour
{
    private bool caught;
    [SerializeField]
    private AudioClip clip1;

    // Start is called before the first frame update
    void Start()
    {

    }

    private void OnTriggerEnter(Collider collider)
    {
        // Plays on entering any trigger, not only the fish, and needs an AudioSource on this
        // object.
        GetComponent<AudioSource>().PlayOneShot(clip1);


    }

    private void OnTriggerStay(Collider collider)
    {
        // Any overlap that is not the fish clears caught, and so does the fish leaving.
        if (collider.gameObject.tag == "Fish")
        {
            caught = true;
            UnityEngine.Debug.Log("Fish tag!");
        }
        else
        {
            caught = false;
        }
    }

    private void OnTriggerExit(Collider collider)
    {
        if (collider.gameObject.tag == "Fish")
        {
            caught = false;
        }
    }

    public bool GetCaught()
    {
        return caught;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
