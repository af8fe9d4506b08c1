/*
 * Trigger zone that shows notificationText when the player enters, either once or on every entry
 * when triggerOnce is false.
 */
using UnityEngine;

public class ZoneNotification : MonoBehaviour
{
    [SerializeField] private string notificationText = "";
    [SerializeField] private bool triggerOnce = true;

    private bool hasTriggered = false;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            if (triggerOnce && hasTriggered) return;
            NotificationManager.Instance?.ShowNotification(notificationText);
            hasTriggered = true;
        }
    }
}
