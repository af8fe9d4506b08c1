using UnityEngine;

public class ZoneCompleteGoal : MonoBehaviour
{
    [SerializeField] private bool triggerOnce = true;
    [SerializeField] private string goalId = "note_01";

    private bool hasTriggered = false;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            if (triggerOnce && hasTriggered) return;
            // hasTriggered is set only when this zone's goal completes, so the zone fires again
            // while another goal is active.
            if (QuestManager.Instance != null && QuestManager.Instance.HasActiveGoal())
            {
                QuestManager.Instance.CompleteGoal(goalId);
                hasTriggered = !QuestManager.Instance.HasActiveGoal();
            }
        }
    }
}
