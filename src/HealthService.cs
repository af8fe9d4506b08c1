/*
 * Holds the player's health as a scene singleton and raises OnHealthChanged after each change.
 * Damage clamps health at zero; on reaching zero it loads the death menu scene and resets the robe
 * to none. Restore clamps health at the maximum.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class HealthService : MonoBehaviour
{
    public static HealthService Instance;
    public event Action<float> OnHealthChanged;

    [SerializeField] private float maxHealth = 3;
    public float CurrentHealth { get; private set; }
    public float MaxHealth => maxHealth;

    private void Awake()
    {
        Instance = this;
        CurrentHealth = maxHealth;
    }

    public void Kill()
    {
        // Deals the whole remaining health as damage, so the usual sound, event and death handling
        // all run.
        TakeDamage(CurrentHealth);
    }

    public void TakeDamage(float value)
    {
        SoundService.Play("TakeDamage");
        CurrentHealth -= value;
        if (CurrentHealth < 0) CurrentHealth = 0;
        OnHealthChanged?.Invoke(CurrentHealth);
        if (CurrentHealth <= 0)
        {
            SceneManager.LoadScene("DeathMenu");
            MainCharacterParameters.Instance.SetRobe(RobeTypes.None);
        }
    }

    public void Restore(float value)
    {
        CurrentHealth += value;
        if (CurrentHealth > maxHealth)
            CurrentHealth = maxHealth;

        OnHealthChanged?.Invoke(CurrentHealth);
    }

    public void SetMaxHealth(float value)
    {
        // Changes only the cap; current health is not adjusted here.
        maxHealth = value;
    }
}
