/*
 * Base class for ghosts that deal one point of damage when the player enters their trigger, at
 * most once per cooldown period.
 */
using UnityEngine;

public abstract class Ghost : MonoBehaviour, IKillable
{
    [SerializeField] private float damageCooldown = 5f;
    /// <summary>
    /// Starting at -10 lets the first hit land with the default 5 second cooldown even when
    /// Time.time is near zero: 0 &gt;= -10 + 5.
    /// </summary>
    private float lastDamageTime = -10f;

    public void Kill()
    {
        HealthService.Instance.TakeDamage(1f);
    }

    public void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
            ControlCollision(collision);
    }

    protected virtual void ControlCollision(Collider2D collision)
    {
        if (Time.time >= lastDamageTime + damageCooldown)
        {
            lastDamageTime = Time.time;
            Kill();
        }
    }
}
