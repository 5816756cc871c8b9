using UnityEngine;

/// <summary>
/// The fish's idle countdown in Behaviours. It counts down by scaled delta time, as the other timers
/// do.
/// </summary>
public class Timer : MonoBehaviour
{
    [SerializeField]
    private float maxSeconds;
    private float currentTime;

    private bool timeFinished;
    private bool timerOn;

    // Start is called before the first frame update
    void Start()
    {
        currentTime = maxSeconds;
        timeFinished = false;
        timerOn = false;
    }

    public void StopAndReset()
    {
        timeFinished = false;
        timerOn = false;
        currentTime = maxSeconds;
    }

    public void StartTimer()
    {
        timeFinished = false;
        timerOn = true;
        currentTime = maxSeconds;
    }

    public bool GetTimerFinished()
    {
        return timeFinished;
    }

    public bool GetTimerOn()
    {
        return timerOn;
    }

    // Update is called once per frame
    void Update()
    {
        if (timerOn)
        {
            currentTime -= Time.deltaTime;

            if (currentTime <= 0)
            {
                timeFinished = true;
                timerOn = false;
            }
        }
    }
}
