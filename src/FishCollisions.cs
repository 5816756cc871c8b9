/*
 * Tracks what the fish's trigger collider overlaps, by tag, and exposes the result as flags that
 * Behaviours polls. The wall, ceiling and floor flags are set on enter and cleared on exit. The
 * trap and cigarette flags are also rewritten on every stay callback. touchFood lets Food report a
 * meal: it clears the radio's detection and heals the fish.
 */
using UnityEngine;

public class FishCollisions : MonoBehaviour
{
    private FishDetectionRadio radio;
    private FishHealth health;

    private bool leftWallTouch;
    private bool ceilingTouch;
    private bool floorTouch;
    private bool rightWallTouch;

    private bool touchingTrap;

    private bool touchingCigarette;

    // Start is called before the first frame update
    void Start()
    {
        radio = GetComponentInChildren<FishDetectionRadio>();
        health = GetComponent<FishHealth>();

        leftWallTouch = false;
        ceilingTouch = false;
        floorTouch = false;
        rightWallTouch = false;
        leftWallTouch = false;
        touchingTrap = false;
        touchingCigarette = false;

    }

    private void OnTriggerEnter(Collider collider)
    {
        if (collider.gameObject.tag == "LeftWall")
        {
            leftWallTouch = true;
        }
        if (collider.gameObject.tag == "RightWall")
        {
            UnityEngine.Debug.Log("Fish touched right wall.");
            rightWallTouch = true;
        }
        if (collider.gameObject.tag == "Ceiling")
        {
            ceilingTouch = true;
        }
        if (collider.gameObject.tag == "Floor")
        {
            floorTouch = true;
        }

        // A bag and an eel both count as a trap. Any other collider entering clears the flag, even
        // while a bag is still overlapping.
        if (collider.gameObject.tag == "Bolsa")
        {
            touchingTrap = true;
            UnityEngine.Debug.Log("FISH COLLIDES WITH BAG");
        }
        else if (collider.gameObject.tag == "Eel")
        {
            touchingTrap = true;
        }
        else
        {
            touchingTrap = false;
        }
    }

    /// <summary>
    /// Stay runs for each overlapping collider in turn. With a bag and a wall overlapping together,
    /// these flags end up matching whichever collider was handled last in that step.
    /// </summary>
    private void OnTriggerStay(Collider collider)
    {
        if (collider.gameObject.tag == "Bolsa")
        {
            touchingTrap = true;
            UnityEngine.Debug.Log("FISH COLLIDES WITH BAG");
        }
        else if (collider.gameObject.tag == "Eel")
        {
            touchingTrap = true;
        }
        else
        {
            touchingTrap = false;
        }

        // The cigarette flag is set only here, not on enter, so it first appears on the first stay
        // callback.
        if(collider.gameObject.tag == "Cigarrillo")
        {
            touchingCigarette = true;
        }
        else
        {
            touchingCigarette = false;
        }
    }

    private void OnTriggerExit(Collider collider)
    {
        if (collider.gameObject.tag == "RightWall")
        {
            rightWallTouch = false;
        }
        if (collider.gameObject.tag == "LeftWall")
        {
            leftWallTouch = false;
        }
        if (collider.gameObject.tag == "Ceiling")
        {
            ceilingTouch = false;
        }
        if (collider.gameObject.tag == "Floor")
        {
            floorTouch = false;
        }
        if (collider.gameObject.tag == "Bolsa" || collider.gameObject.tag == "Eel")
        {
            touchingTrap = false;
        }
        if (collider.gameObject.tag == "Cigarrillo")
        {
            touchingCigarette = false;
        }
    }

    public bool GetLeftWallTouch()
    {
        return leftWallTouch;
    }

    public bool GetRightWallTouch()
    {
        return rightWallTouch;
    }

    public bool GetFloorTouch()
    {
        return floorTouch;
    }

    public bool GetCeilingTouch()
    {
        return ceilingTouch;
    }

    public bool GetIsTouchingTrap()
    {
        return touchingTrap;
    }

    public bool GetIsTouchingCigarette()
    {
        return touchingCigarette;
    }

    /// <summary>
    /// Unless the radio picks up food again, clearing its detection makes Behaviours raise FoodLost
    /// and go from MoveToTarget back to Idle.
    /// </summary>
    public void touchFood()
    {
        radio.SetFoodDetected(false);
        health.Heal();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
