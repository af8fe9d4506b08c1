using Unity.Cinemachine;
using UnityEngine;

/// <summary>
/// Confines the camera to the room the player has just entered.
/// </summary>
[RequireComponent(typeof(CinemachineConfiner2D))]
public class CameraBounds : MonoBehaviour
{
    private CinemachineConfiner2D _confiner;

    private void Awake()
    {
        _confiner = GetComponent<CinemachineConfiner2D>();
    }

    private void OnEnable()
    {
        CheckRoomChanged.NewRoom += SetBounds;
    }

    private void OnDisable()
    {
        CheckRoomChanged.NewRoom -= SetBounds;
    }

    private void SetBounds(PolygonCollider2D newBorder)
    {
        _confiner.BoundingShape2D = newBorder;
        _confiner.InvalidateBoundingShapeCache();
    }
}
