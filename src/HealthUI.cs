/*
 * Shows the player's health either as a row of heart images or as a filled bar, chosen by
 * displayMode. It subscribes to HealthService's change event in Start, so the service must already
 * exist by then, and it draws the current value once straight away.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthUI : MonoBehaviour
{
    [Header("Режим отображения")]
    [SerializeField] private HealthDisplayMode displayMode = HealthDisplayMode.Hearts;

    [Header("Настройки сердечек")]
    [SerializeField] private Sprite fullHeart;
    [SerializeField] private Sprite emptyHeart;

    [Header("Настройки прогресс-бара")]
    [SerializeField] private Image progressBarFill;

    private Image[] _hearts;
    private float _maxHealth;

    void Start()
    {
        InitializeUI();
        _maxHealth = HealthService.Instance.MaxHealth;
        HealthService.Instance.OnHealthChanged += UpdateHealth;
        UpdateHealth(HealthService.Instance.CurrentHealth);
    }

    private void InitializeUI()
    {
        // Every Image under this object, including one on the object itself, counts as a heart.
        _hearts = GetComponentsInChildren<Image>();
    }

    private void UpdateHealth(float currentHealth)
    {
        if (!HealthService.Instance) return;

        // Re-read on each update so that a changed maximum is reflected.
        _maxHealth = HealthService.Instance.MaxHealth;

        switch (displayMode)
        {
            case HealthDisplayMode.Hearts:
                UpdateHearts(currentHealth);
                break;
            case HealthDisplayMode.ProgressBar:
                UpdateProgressBar(currentHealth);
                break;
        }
    }

    private void UpdateHearts(float currentHealth)
    {
        if (_hearts == null || _hearts.Length == 0) return;

        // Example: a max of 3 with 3 hearts gives 1 per heart; health 2 reaches the thresholds 1
        // and 2 but not 3, so the first two hearts are full and the third is empty.
        float healthPerHeart = _maxHealth / _hearts.Length;
        for (int i = 0; i < _hearts.Length; i++)
        {
            float heartThreshold = (i + 1) * healthPerHeart;
            _hearts[i].sprite = currentHealth >= heartThreshold ? fullHeart : emptyHeart;
        }
    }

    private void UpdateProgressBar(float currentHealth)
    {
        if (!progressBarFill) return;

        // The check on _maxHealth avoids division by zero; health 1.5 of 3 gives a fill of 0.5.
        float fillAmount = _maxHealth > 0 ? Mathf.Clamp01(currentHealth / _maxHealth) : 0f;
        progressBarFill.fillAmount = fillAmount;
    }
}
