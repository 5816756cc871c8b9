/*
 * Runs an eel through a four-state machine. In Idle it swims straight ahead until EelRadar holds a
 * fish. In Follow it steers toward that fish with MoveToTarget until EelCollisions reports a
 * catch, and Catch only logs. Clicks counted by TakeDamage push it into Flee once they reach
 * clicksToBeat; there it drops its target and deactivates itself. EelReset clears the count,
 * returns it to Idle and reactivates it.
 */
using UnityEngine;

public class EelBehaviours : MonoBehaviour
{
    private bool fleeing;
    [SerializeField]
    private float swimSpeed;
    [SerializeField]
    private float fleeSpeed;

    [SerializeField]
    private int clicksToBeat;
    private int clicksDone;

    private enum statesNames
    {
        Idle,
        Follow,
        Catch,
        Flee
    }

    private enum eventsNames
    {
        FoundTarget,
        Catch,
        GotHurt,
        Reset
    }

    private FSM stateMachine;
    private int stateNumber = 4;
    private int eventNumber = 4;

    private MoveToTarget moveToTarget;
    private EelRadar radar;
    private EelCollisions collisions;

    // Start is called before the first frame update
    void Start()
    {
        fleeing = false;
        clicksDone = 0;

        stateMachine = new FSM(stateNumber, eventNumber, (int)statesNames.Idle);
        moveToTarget = GetComponent<MoveToTarget>();
        radar = GetComponentInChildren<EelRadar>();
        collisions = GetComponent<EelCollisions>();

        stateMachine.SetRelation((int)statesNames.Idle, (int)eventsNames.FoundTarget, (int)statesNames.Follow);
        stateMachine.SetRelation((int)statesNames.Idle, (int)eventsNames.Catch, (int)statesNames.Catch);
        stateMachine.SetRelation((int)statesNames.Follow, (int)eventsNames.Catch, (int)statesNames.Catch);
        stateMachine.SetRelation((int)statesNames.Idle, (int)eventsNames.GotHurt, (int)statesNames.Flee);
        stateMachine.SetRelation((int)statesNames.Follow, (int)eventsNames.GotHurt, (int)statesNames.Flee);
        stateMachine.SetRelation((int)statesNames.Catch, (int)eventsNames.GotHurt, (int)statesNames.Flee);
        stateMachine.SetRelation((int)statesNames.Flee, (int)eventsNames.Reset, (int)statesNames.Idle);
        stateMachine.SetRelation((int)statesNames.Catch, (int)eventsNames.Reset, (int)statesNames.Idle);
        stateMachine.SetRelation((int)statesNames.Follow, (int)eventsNames.Reset, (int)statesNames.Idle);

    }

    private void IdleBehaviour()
    {
        UnityEngine.Debug.Log("EEL IDLE");
        transform.Translate(Vector3.forward * swimSpeed * Time.deltaTime);
        // A GameObject tests true only when it is not null and not destroyed, so this fires once
        // the radar has stored a fish. The radar keeps that reference after the fish leaves.
        if (radar.GetTarget())
        {
            stateMachine.SetEvent((int)eventsNames.FoundTarget);
            
        }

    }

    private void FollowBehaviour()
    {
        moveToTarget.SetTarget(radar.GetTarget());
        if (collisions.GetCaught())
        {
            stateMachine.SetEvent((int)eventsNames.Catch);
        }
    }

    private void CatchBehaviour()
    {
        UnityEngine.Debug.Log("Catch!");
    }

    private void FleeBehaviour()
    {
        fleeing = true;
        moveToTarget.LeaveTarget();
        transform.Translate(Vector3.forward * fleeSpeed * Time.deltaTime);
        // Deactivating stops this Update and the trigger callbacks, so the eel stays in Flee until
        // EelReset reactivates it.
        this.gameObject.SetActive(false);
    }

    public void TakeDamage()
    {
        clicksDone++;
    }

    public void EelReset()
    {
        clicksDone = 0;
        fleeing = false;
        // Reset moves Flee, Catch and Follow back to Idle; in Idle it is ignored.
        stateMachine.SetEvent((int)eventsNames.Reset);
        this.gameObject.SetActive(true);
    }

    private void OnTriggerEnter(Collider collider)
    {
        // fleeing is true only while FleeBehaviour runs, since Update clears it in every other
        // state.
        if (collider.gameObject.tag == "RightWall" && fleeing)
        {
            fleeing = false;
            this.gameObject.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (stateMachine.GetState() == (int)statesNames.Idle)
        {
            IdleBehaviour();
        }
        if (stateMachine.GetState() == (int)statesNames.Follow)
        {
            FollowBehaviour();
        }
        if (stateMachine.GetState() == (int)statesNames.Catch)
        {
            CatchBehaviour();
        }
        if (stateMachine.GetState() == (int)statesNames.Flee)
        {
            FleeBehaviour();
        }
        else
        {
            fleeing = false;
        }

        // This check comes after the state behaviours, so the GotHurt raised here runs
        // FleeBehaviour on the next Update. With clicksToBeat 3, the third click triggers it. The
        // event repeats each frame while the count stays high, and Flee ignores it.
        if (clicksDone >= clicksToBeat)
        {
            stateMachine.SetEvent((int)eventsNames.GotHurt);
        }
    }
}
