using UnityEngine;

/// <summary>
/// Moves its object toward the target's position while it has one. Behaviours aims the fish at the
/// food, EelBehaviours the eel at the fish.
/// </summary>
public class MoveToTarget : MonoBehaviour
{
    [SerializeField]
    private float speed;
    private GameObject target;

    public void SetTarget(GameObject _target)
    {
        target = _target;
    }

    public void LeaveTarget()
    {
        target = null;
    }

    // Update is called once per frame
    void Update()
    {
        if (target)
        {
            transform.position = Vector3.MoveTowards(transform.position, target.transform.position, speed * Time.deltaTime);
        }
    }
}
