using UnityEngine;
using UnityEngine.UI;

namespace Boss.Scripts
{
    /// <summary>
    /// Boss health, shown as the fill of the boss health bar; at zero the fight is over and the
    /// player is taken out of the boss room.
    /// </summary>
    public class BossHealthController : MonoBehaviour
    {
        [SerializeField] private float maxHealth;
        [SerializeField] private Image healthBarFill;

        private float _currentHealth;

        /// <summary>
        /// Current health as 0 to 100 percent of the maximum, the scale of rageHealthPercent.
        /// </summary>
        public float HealthPercent => _currentHealth / maxHealth * 100f;

        private void Awake()
        {
            _currentHealth = maxHealth;
        }

        public void TakeDamage(float damage)
        {
            _currentHealth = Mathf.Max(_currentHealth - damage, 0f);
            healthBarFill.fillAmount = _currentHealth / maxHealth;
            if (_currentHealth <= 0)
            {
                MoveMainCharacter.Instance.MoveFromBossRoom();
            }
        }
    }
}
