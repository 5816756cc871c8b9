using UnityEngine;

public class GoForward : MonoBehaviour
{
    [SerializeField]
    private float speed;

    // Start is called before the first frame update
    void Start()
    {
    }

    public void MoveForward()
    {
        // Moves along the local forward axis, so after Turn the fish swims the opposite way.
        transform.Translate(Vector3.forward * speed * Time.deltaTime);
    }

    public void Turn()
    {
        // A half turn about Y reverses the heading.
        transform.Rotate(0, 180f, 0f);
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
