/*
 * Countdown that Behaviours.Toxic uses to space out cigarette damage. StartTimer refills it from
 * maxSeconds and sets it running. Each Update subtracts the frame time; when the remainder reaches
 * zero or below, the timer stops and raises the finished flag, which stays set until StartTimer or
 * StopAndReset.
 */
using UnityEngine;

public class ToxicTimer : MonoBehaviour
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
    /// Refills the time without touching either flag.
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

            if (currentTimeInSeconds <= 0)
            {
                timeFinished = true;
                timerOn = false;
            }
        }
    }
}
