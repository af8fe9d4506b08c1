/*
 * Projectile that falls at speed units per second and damages the player once on trigger contact.
 * It destroys itself on a hit or after lifetime seconds.
 */
using UnityEngine;

public class SyringeController : MonoBehaviour
{
    [SerializeField] private float speed = 1f;
    [SerializeField] private float damage = 1f;
    [SerializeField] private float lifetime = 10f;

    private float _spawnTime;
    public void SetDamage(float value) { damage = value; }

    void Start()
    {
        _spawnTime = Time.time;
    }

    void Update()
    {
       transform.position += Vector3.down * speed * Time.deltaTime;

        // Time.time stops while timeScale is 0, so paused time does not count. For example, a
        // syringe spawned at 3 s is removed at 13 s of game time.
        if (Time.time >= _spawnTime + lifetime)
            Destroy(gameObject);
    }


    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            DealDamage();
            Destroy(gameObject);
        }
    }

    private void DealDamage()
    {
        if (HealthService.Instance != null)
            HealthService.Instance.TakeDamage(damage);
    }
}
