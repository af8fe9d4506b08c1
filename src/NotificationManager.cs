/*
 * Persistent singleton that passes each message to OnNotification subscribers. With no subscriber,
 * the message is dropped.
 */
using System;
using UnityEngine;

public class NotificationManager : MonoBehaviour
{
    public static NotificationManager Instance { get;private set; }
    public Action<string> OnNotification;

    private void Awake()
    {
        // The first instance survives scene loads, and any later copy destroys itself.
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
    public void ShowNotification(string message)
    {
        OnNotification?.Invoke(message);
    }
}
