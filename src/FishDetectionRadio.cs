/*
 * Remembers the last food object its trigger has overlapped, and whether food is currently
 * detected. Leaving the trigger changes nothing, so detection stays true after the food leaves. It
 * stays true until SetFoodDetected(false) clears it, as FishCollisions.touchFood does.
 */
using UnityEngine;

public class FishDetectionRadio : MonoBehaviour
{
    private bool foodDetected;
    private GameObject food;

    // Start is called before the first frame update
    void Start()
    {
        foodDetected = false;
        food = null;
    }

    private void OnTriggerEnter(Collider collider)
    {
        if(collider.gameObject.tag == "Food")
        {
            food = collider.gameObject;
            foodDetected = true;
        }
    }

    private void OnTriggerStay(Collider collider)
    {
        if(collider.gameObject.tag == "Food")
        {
            food = collider.gameObject;
            foodDetected = true;
        }

    }

    public GameObject GetFoodGameObject()
    {
        // The last food is returned even when detection is off, and null is returned before any
        // food has been seen.
        if (!foodDetected)
        {
            UnityEngine.Debug.Log("No food in radio!");
        }
        return food;
    }

    public void SetFoodDetected(bool detection)
    {
        foodDetected = detection;
    }

    public bool GetFoodDetected()
    {
        return foodDetected;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
