/*
 * Trigger that starts the linked red ghost's run when the player enters it; StartMove ignores
 * entries that happen during a run.
 */
using UnityEngine;

[RequireComponent(typeof(EdgeCollider2D))]
public class RedGhostSpawner : MonoBehaviour
{
    [SerializeField] private RedGhost redGhost;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            redGhost.StartMove();
        }
    }
}
