/*
 * Countdown that Behaviours arms on each wall turn, so it blocks further turns until it ends.
 * StartTimer refills it from maxSeconds and starts it. Update subtracts the frame time and, once
 * the remainder is zero or less, stops it and sets the finished flag. That flag holds until
 * StartTimer or StopAndReset clears it.
 */
using UnityEngine;

public class TurnTimer : MonoBehaviour
{
    [SerializeField]
    private float maxSeconds;
    private float currentTime;
    private float currentTimeInSeconds;

    private bool timeFinished;
    private bool timerOn;

    // Start is called before the first frame update
    void Start()
    {
        currentTime = maxSeconds;
        timeFinished = false;
        timerOn = false;
    }

    public float GetCurrentTime()
    {
        return currentTime;
    }

    public void StopAndReset()
    {
        timeFinished = false;
        timerOn = false;
        currentTime = maxSeconds;
    }

    /// <summary>
    /// Refills the time but keeps both flags, so a finished timer stays finished.
    /// </summary>
    public void Reset()
    {
        currentTime = maxSeconds;
    }

    public void StartTimer()
    {
        timeFinished = false;
        timerOn = true;
        currentTime = maxSeconds;
    }

    public void SetMaxSeconds(float _maxSeconds)
    {
        maxSeconds = _maxSeconds;
    }

    public float GetMaxSeconds()
    {
        return maxSeconds;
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
            currentTimeInSeconds = currentTime % 60;

            if(currentTimeInSeconds <= 0)
            {
                timeFinished = true;
                timerOn = false;
            }
        }
    }
}
