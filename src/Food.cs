/*
 * When a Fish-tagged collider enters, plays a sound, feeds the fish through its FishCollisions and
 * hides itself.
 */
using UnityEngine;

public class Food : MonoBehaviour
{
    [SerializeField]
    private AudioClip clip1;

    // Start is called before the first frame update
    void Start()
    {

    }
    private void OnTriggerEnter(Collider other)
    {
       
            if (other.gameObject.tag == "Fish")
            {
            AudioSource.PlayClipAtPoint(clip1, transform.position);
            other.GetComponent<FishCollisions>().touchFood();
            gameObject.SetActive(false);
            }
    }
}
