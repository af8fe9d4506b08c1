using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// класс, определяющий спавн призраков локации
/// </summary>
public class TriggerGhost : MonoBehaviour
{
    [SerializeField] private List<WardGhost> ghosts;
    
    /// <summary>
    /// Вызывает призрака для перемещения к гг
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            // Every ghost in the list starts moving toward the player who entered.
            foreach (var ghost in ghosts)
                ghost.StartMove(collision.transform);
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            // All listed ghosts stop when the player leaves the trigger.
            foreach(var ghost in ghosts)
                ghost.StopMove();
        }
    }
}
