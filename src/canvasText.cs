/*
 * Writes the fish's health and score to the UI every frame. Once the fish is dead, it shows the
 * final score and, through GameOverTimer, loads the Menu scene after maxSeconds.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class canvasText : MonoBehaviour
{
    [SerializeField]
    private FishHealth health;

    [SerializeField]
    private Text HealthText;
    [SerializeField]
    private Text scoreText;
    [SerializeField]
    private Text gameOverText;

    private GameOverTimer deathTimer;

    // Start is called before the first frame update
    void Start()
    {
        deathTimer = this.GetComponent<GameOverTimer>();
    }

    private void TimeReset()
    {
        // The timer starts only while it is neither running nor finished, so the countdown begins
        // once. The finished flag is not cleared here, so LoadScene is called on each Update until
        // the scene changes.
        if (!deathTimer.GetTimerOn() && !deathTimer.GetTimerFinished())
        {
            deathTimer.StartTimer();
        }

        if (deathTimer.GetTimerFinished())
        {
            SceneManager.LoadScene("Menu");
        }
    }

    // Update is called once per frame
    void Update()
    {
        HealthText.text = "VITALIDAD: " + health.GetHealth().ToString();
        scoreText.text = "PUNTUACION: " + health.GetScore().ToString();

        if (health.GetDeadStatus())
        {
            gameOverText.text = "Conseguiste " + health.GetScore().ToString() + " puntos.";
            TimeReset();
        }
    }
}
