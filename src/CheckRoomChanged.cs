using UnityEngine;

/// <summary>
/// Сообщает о входе в новую комнату, передавая её границы для камеры.
/// </summary>
public class CheckRoomChanged : MonoBehaviour
{
    public delegate void CheckRoom(PolygonCollider2D NewBorder);
    /// <summary>
    /// Listeners receive the polygon of the room just entered, to be used as camera bounds.
    /// </summary>
    public static event CheckRoom NewRoom;
    
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("BorderCamera"))
        {
            // A BorderCamera object without a PolygonCollider2D passes null to listeners.
            NewRoom?.Invoke(collision.GetComponent<PolygonCollider2D>());
        }
    }
}
