/*
 * Holds the fish's health and score. GetDamage subtracts damagePower. Heal adds healPower up to
 * startingHealth and counts one point. Update turns health at or below zero into the dead flag.
 */
using UnityEngine;

public class FishHealth : MonoBehaviour
{
    [SerializeField]
    private float startingHealth;
    [SerializeField]
    private float damagePower;
    [SerializeField]
    private float healPower;
    private float currentHealth;
    private bool dead;
    int score;

    // Start is called before the first frame update
    void Start()
    {
        currentHealth = startingHealth;
        dead = false;
    }

    public void GetDamage()
    {
        currentHealth -= damagePower;
    }

    public void Heal()
    {
        score++;
        currentHealth += healPower;
        if(currentHealth > startingHealth)
        {
            currentHealth = startingHealth;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Damage has no floor of its own, so dead is set on the Update after health drops. For
        // example, 10 health hit with damagePower 15 gives -5, which is clamped here to 0.
        if (currentHealth <= 0)
        {
            currentHealth = 0;
            dead = true;
        }
    }

    public bool GetDeadStatus()
    {
        return dead;
    }

    public float GetHealth()
    {
        return currentHealth;
    }
    public int GetScore() { return score; }
}
