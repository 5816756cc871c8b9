/*
 * Drives a fish through a five-state machine. Start looks up the sibling components and fills the
 * FSM's transition table. Each Update then runs the current state's behaviour, and after that
 * raises the events that apply in every state: food found or lost, death and cigarette damage.
 * Every state check reads the state again, so a behaviour that switches state lets a later check
 * in the same Update run the new state's behaviour at once. The timers are only armed and cleared
 * here; they count down in their own Update.
 */
using UnityEngine;

public class Behaviours : MonoBehaviour
{
    private FSM stateMachine;

    private FishDetectionRadio detector;
    private GoForward goForward;
    private MoveToTarget moveToTarget;
    private FishCollisions collisions;
    private FishHealth health;
    private Timer idleTimer;
    private TurnTimer turnTimer;
    private BagDamageTimer bagDamage;
    private ToxicTimer toxicTimer;
    private Animator anim;

    private enum statesNames
    {
        Idle,
        Patrol,
        MoveToTarget,
        Trapped, 
        Dead
    }

    private enum eventNames
    {
        IdletimeFinished,
        FoodDetected,
        FoodLost,
        TouchesTrap,
        Escape,
        Death
    }

    /// <summary>
    /// These counts size the FSM table, so they must cover every value of the two enums. An enum
    /// value at or above its count would index outside the table.
    /// </summary>
    private int stateNumber = 5;
    private int eventNumber = 6;

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();

        detector = GetComponentInChildren<FishDetectionRadio>();
        goForward = GetComponent<GoForward>();
        moveToTarget = GetComponent<MoveToTarget>();
        collisions = GetComponent<FishCollisions>();
        health = GetComponent<FishHealth>();
        idleTimer = GetComponent<Timer>();
        turnTimer = GetComponent<TurnTimer>();
        bagDamage = GetComponent<BagDamageTimer>();
        toxicTimer = GetComponent<ToxicTimer>();

        // Pairs not set below stay -1, so the FSM ignores those events. Dead has no way out, and
        // FoodLost only matters in MoveToTarget.
        stateMachine = new FSM(stateNumber, eventNumber, (int)statesNames.Idle);

        stateMachine.SetRelation((int)statesNames.Idle, (int)eventNames.IdletimeFinished, (int)statesNames.Patrol);
        stateMachine.SetRelation((int)statesNames.Idle, (int)eventNames.FoodDetected, (int)statesNames.MoveToTarget);
        stateMachine.SetRelation((int)statesNames.Patrol, (int)eventNames.FoodDetected, (int)statesNames.MoveToTarget);
        stateMachine.SetRelation((int)statesNames.MoveToTarget, (int)eventNames.FoodLost, (int)statesNames.Idle);
        stateMachine.SetRelation((int)statesNames.Idle, (int)eventNames.TouchesTrap, (int)statesNames.Trapped);
        stateMachine.SetRelation((int)statesNames.Patrol, (int)eventNames.TouchesTrap, (int)statesNames.Trapped);
        stateMachine.SetRelation((int)statesNames.MoveToTarget, (int)eventNames.TouchesTrap, (int)statesNames.Trapped);
        stateMachine.SetRelation((int)statesNames.Trapped, (int)eventNames.Escape, (int)statesNames.Idle);
        stateMachine.SetRelation((int)statesNames.Idle, (int)eventNames.Death, (int)statesNames.Dead);
        stateMachine.SetRelation((int)statesNames.Patrol, (int) eventNames.Death, (int)statesNames.Dead);
        stateMachine.SetRelation((int)statesNames.MoveToTarget, (int)eventNames.Death, (int)statesNames.Dead);
        stateMachine.SetRelation((int)statesNames.Trapped, (int)eventNames.Death, (int)statesNames.Dead);

    }

    private void idleBehaviour()
    {
        anim.SetBool("Trapped", false);
        // The timer is armed only while it is neither running nor finished, so it counts once per
        // visit. Clearing it with StopAndReset, on finish or on a trap, lets the next visit to
        // Idle start a full wait.
        if (!idleTimer.GetTimerOn() && !idleTimer.GetTimerFinished())
        {
            idleTimer.StartTimer();
        }

        if (idleTimer.GetTimerFinished())
        {
            idleTimer.StopAndReset();
            stateMachine.SetEvent((int)eventNames.IdletimeFinished);
        }

        if (collisions.GetIsTouchingTrap())
        {
            idleTimer.StopAndReset();
            stateMachine.SetEvent((int)eventNames.TouchesTrap);
        }
    }

    private void MoveForwardBehaviour()
    {
        anim.SetBool("Trapped", false);
        goForward.MoveForward();

        // Each turn arms turnTimer, and no wall can turn the fish again until that timer runs out
        // and Update clears it. This keeps a fish that stays inside a wall trigger from flipping
        // 180 degrees every frame. StartTimer sets the running flag at once, so at most one of
        // these four checks turns the fish in a frame.
        if (collisions.GetRightWallTouch() && !turnTimer.GetTimerOn() && !idleTimer.GetTimerFinished())
        {
            turnTimer.StartTimer();
            goForward.Turn();
        }

        if (collisions.GetLeftWallTouch() && !turnTimer.GetTimerOn() && !idleTimer.GetTimerFinished())
        {
            turnTimer.StartTimer();
            goForward.Turn();
        }

        if (collisions.GetCeilingTouch() && !turnTimer.GetTimerOn() && !idleTimer.GetTimerFinished())
        {
            turnTimer.StartTimer();
            goForward.Turn();
        }

        if (collisions.GetFloorTouch() && !turnTimer.GetTimerOn() && !idleTimer.GetTimerFinished())
        {
            turnTimer.StartTimer();
            goForward.Turn();
        }

        if (collisions.GetIsTouchingTrap())
        {
            stateMachine.SetEvent((int)eventNames.TouchesTrap);
        }
    }
    
    private void MoveToTargetBehaviour()
    {
        anim.SetBool("Trapped", false);
        // The target is refreshed every frame from the radio; in every other state, Update calls
        // LeaveTarget.
        moveToTarget.SetTarget(detector.GetFoodGameObject());
        if(collisions.GetIsTouchingTrap())
        {
            stateMachine.SetEvent((int)eventNames.TouchesTrap);
        }
    }

    private void TrappedBehaviour()
    {
        UnityEngine.Debug.Log("TRAPPED DAMAGE!");
        anim.SetBool("Trapped", true);
        // Damage lands on the first trapped frame and again each time bagDamage runs out and is
        // cleared. The fish therefore loses damagePower about once per maxSeconds while it stays
        // in the trap.
        if (!bagDamage.GetTimerOn() && !bagDamage.GetTimerFinished())
        {
            health.GetDamage();
            bagDamage.StopAndReset();
            bagDamage.StartTimer();
        }

        if (bagDamage.GetTimerFinished())
        {
            bagDamage.StopAndReset();
        }

        if (!collisions.GetIsTouchingTrap())
        {
            stateMachine.SetEvent((int)eventNames.Escape);
        }
    }

    private void DeadBehaviour()
    {
        UnityEngine.Debug.Log("THE FISH IS DEAD");
        anim.SetBool("Dead", true);
    }

    private void Toxic()
    {
        UnityEngine.Debug.Log("TOXIC DAMAGE!");
        // Same spacing as the trap damage, driven by toxicTimer. Update calls this in any state,
        // Dead included, while the cigarette flag is set.
        if (!toxicTimer.GetTimerOn() && !toxicTimer.GetTimerFinished())
        {
            health.GetDamage();
            toxicTimer.StopAndReset();
            toxicTimer.StartTimer();
        }

        if (toxicTimer.GetTimerFinished())
        {
            toxicTimer.StopAndReset();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(stateMachine.GetState() == (int) statesNames.Idle)
        {
            idleBehaviour();
        }
        if(stateMachine.GetState() == (int) statesNames.Patrol)
        {
            MoveForwardBehaviour();
        }

        if (stateMachine.GetState() == (int)statesNames.MoveToTarget)
        {
            MoveToTargetBehaviour();
        }
        else
        {
            moveToTarget.LeaveTarget();
        }

        if(stateMachine.GetState() == (int)statesNames.Trapped)
        {
            moveToTarget.LeaveTarget();
            TrappedBehaviour();
        }

        if (stateMachine.GetState() == (int)statesNames.Dead)
        {
            DeadBehaviour();
        }

        // Finding food resets the idle wait even in states that ignore FoodDetected. FoodLost is
        // raised on every frame without food, but only MoveToTarget reacts to it.
        if (detector.GetFoodDetected())
        {
            idleTimer.StopAndReset();
            stateMachine.SetEvent((int)eventNames.FoodDetected);
        }

        if(!detector.GetFoodDetected())
        {
            stateMachine.SetEvent((int)eventNames.FoodLost);
        }

        // Clearing the finished turn timer here is what lets MoveForwardBehaviour turn again.
        if(turnTimer.GetTimerFinished())
        {
            turnTimer.StopAndReset();
        }

        if(health.GetDeadStatus())
        {
            stateMachine.SetEvent((int)eventNames.Death);
        }

        if(collisions.GetIsTouchingCigarette())
        {
            Toxic();
        }

    }
}
