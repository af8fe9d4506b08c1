/*
 * Displays the current quest goal and short-lived notifications on screen. In Start it subscribes
 * to the events of the notification and quest managers, if those exist by then, and it
 * unsubscribes in OnDestroy. A goal string that is null or empty hides the goal panel. Each new
 * notification replaces the one shown and restarts a five-second hide timer.
 */
using System.Collections;
using TMPro;
using UnityEngine;

public class InformationManager : MonoBehaviour
{
    [Header("Цель")]
    [SerializeField] private TMP_Text goalText;
    [SerializeField] private GameObject goalPanel;

    [Header("Уведомление")]
    [SerializeField] private TMP_Text notificationText;
    [SerializeField] private GameObject notificationPanel;

    private Coroutine notificationRoutine;
    public static InformationManager Instance { get; private set; }

    private void Awake()
    {
        // The first instance is kept, and any later one destroys its own game object.
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    private void Start()
    {
        if (NotificationManager.Instance != null)
        {
            NotificationManager.Instance.OnNotification += ShowNotification;
        }
        if (QuestManager.Instance != null)
        {
            QuestManager.Instance.OnGoalChanged += UpdateGoalUI;
        }
        // Both panels stay hidden until an event arrives.
        goalPanel.SetActive(false);
        notificationPanel.SetActive(false);
    }
    private void OnDestroy()
    {
        if (NotificationManager.Instance != null)
        {
            NotificationManager.Instance.OnNotification -= ShowNotification;
        }
        if (QuestManager.Instance != null)
        {
            QuestManager.Instance.OnGoalChanged -= UpdateGoalUI;
        }
    }

    private void UpdateGoalUI(string goal)
    {
        if (string.IsNullOrEmpty(goal))
        {
            goalPanel.SetActive(false);
            return;
        }
        goalText.text = goal;
        goalPanel.SetActive(true);
    }

    private void ShowNotification(string message)
    {
        // Stopping the earlier timer keeps it from hiding the new message early.
        if (notificationRoutine != null)
            StopCoroutine(notificationRoutine);

        notificationText.text = message;
        notificationPanel.SetActive(true);

        notificationRoutine = StartCoroutine(HideNotificationAfterDelay(5f));
    }

    private IEnumerator HideNotificationAfterDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        notificationPanel.SetActive(false);
        // Cleared once the panel is hidden, which marks that no timer is running.
        notificationRoutine = null;
    }
}
