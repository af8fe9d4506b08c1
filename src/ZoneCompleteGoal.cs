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
            // hasTriggered is set only when a goal is active, so the zone can fire again after a
            // failed attempt even if completion did not match.
            if (QuestManager.Instance != null && QuestManager.Instance.HasActiveGoal())
            {
                QuestManager.Instance.CompleteGoal(goalId);
                hasTriggered = true;
            }
        }
    }
}
