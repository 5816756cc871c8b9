using UnityEngine;

public class EelRadar : MonoBehaviour
{
    private GameObject targetFish;
    private bool targetDetected;

    // Start is called before the first frame update
    void Start()
    {
        targetDetected = false;
    }

    private void OnTriggerEnter(Collider collider)
    {
        if (collider.gameObject.tag == "Fish")
        {
            targetFish = collider.gameObject;
            targetDetected = true;
        }
    }

    /// <summary>
    /// An overlap that is not a fish, or the fish leaving, clears targetDetected, but targetFish
    /// keeps the last fish. GetTarget can still return it after detection is lost.
    /// </summary>
    private void OnTriggerStay(Collider collider)
    {
        if (collider.gameObject.tag == "Fish")
        {
            targetFish = collider.gameObject;
            targetDetected = true;
        }
        else
        {
            targetDetected = false;
        }
    }

    private void OnTriggerExit(Collider collider)
    {
        if (collider.gameObject.tag == "Fish")
        {
            targetDetected = false;
        }
    }

    public GameObject GetTarget()
    {
        return targetFish;
    }

    public bool GetTargetDetected() { return targetDetected; }

    // Update is called once per frame
    void Update()
    {
        
    }
}
