/*
 * Persistent singleton that holds at most one goal. SetGoal stores a goal and announces it through
 * OnGoalChanged. CompleteGoal with the matching id shows a notification, clears the goal and sends
 * an empty string.
 */
using System;
using UnityEngine;

public class QuestManager : MonoBehaviour
{
    private string currentGoalId = "";
    private string currentGoalDescription = "";

    public static QuestManager Instance { get; private set; }
    public Action<string> OnGoalChanged;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void SetGoal(string goalId, string goalDescription)
    {
        // A blank id or description is ignored and leaves the current goal as it is. A valid call
        // replaces any current goal without checking it.
        if (string.IsNullOrWhiteSpace(goalId) || string.IsNullOrWhiteSpace(goalDescription))
            return;

        currentGoalId = goalId;
        currentGoalDescription = goalDescription;

        OnGoalChanged?.Invoke("Цель: " + currentGoalDescription);
    }

    public void CompleteGoal(string goalId)
    {
        if (currentGoalId != null && currentGoalId == goalId)
        {
            NotificationManager.Instance?.ShowNotification("Цель выполнена: " + currentGoalDescription);
            currentGoalId = "";
            currentGoalDescription = "";
            OnGoalChanged?.Invoke("");
        }
    }

    public bool HasActiveGoal()
    {
        // Whether a goal is active depends on the description, which SetGoal never leaves blank.
        return !string.IsNullOrEmpty(currentGoalDescription);
    }
}
