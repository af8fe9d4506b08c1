using UnityEngine;

/// <summary>
/// Locked until Open; an open door takes whoever interacts to its exit point.
/// </summary>
public class DoorController : MonoBehaviour, IInteractable
{
    [SerializeField] private Transform exitPoint;
    private bool _isOpen;

    public bool CanInteract()
    {
        return true;
    }

    public void Open()
    {
        _isOpen = true;
    }

    public void Interact(GameObject interactor, GameObject hint)
    {
        if (!_isOpen)
        {
            NotificationManager.Instance.ShowNotification("Дверь заперта");
            return;
        }

        interactor.GetComponent<MainCharacterMovement>().TeleportTo(exitPoint);
    }
}
