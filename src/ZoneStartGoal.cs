/*
 * Trigger zone that sets its goal when the player enters while no goal is active.
 */
using UnityEngine;

public class ZoneStartGoal : MonoBehaviour
{
    [SerializeField] private string goalId = "note_01";
    [SerializeField] private string goalDescription = "start"; 
    [SerializeField] private bool triggerOnce = true;

    private bool hasTriggered = false;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            if (triggerOnce && hasTriggered) return;
            // While another goal is active, the entry is ignored and hasTriggered stays false, so
            // the zone can still fire on a later entry.
            if (!QuestManager.Instance.HasActiveGoal())
            {
                QuestManager.Instance.SetGoal(goalId, goalDescription);
                hasTriggered = true;
            }
        }
    }
}
