/*
 * Tracks one interactable near the character. On trigger entry it keeps the first IInteractable on
 * the other collider whose CanInteract is true and shows the hint. On exit it drops that object
 * and hides the hint. An interact press is forwarded to the kept object along with mainCharacter
 * and hint.
 */
using UnityEngine;

/// <summary>
/// Класс, вешающийся на обьект главного героя(дочерний) - компонент, служащий триггером для
/// взаимодействия с другими объектами. Работает только с объектами, имеющими компонент IInteractable
/// </summary>
[RequireComponent(typeof(Collider2D))]
public class InteractionDetector : MonoBehaviour
{
    [SerializeField] private GameObject hint;
    [SerializeField] private GameObject mainCharacter;
    /// <summary>
    /// Only one object is tracked. A later entry replaces an earlier one, and the earlier one
    /// leaving then leaves the later one in place.
    /// </summary>
    private IInteractable _interactableInRange;
    private void Awake() => InputService.OnInteractPressed += Interact;

    private void OnDestroy() => InputService.OnInteractPressed -= Interact;

    /// <summary>
    /// A press with nothing in range does nothing.
    /// </summary>
    private void Interact() => _interactableInRange?.Interact(mainCharacter, hint);
    
    private void OnTriggerEnter2D(Collider2D collision)
    {
        foreach (var interactable in collision.GetComponents<IInteractable>())
        {
            if (!interactable.CanInteract()) continue;

            _interactableInRange = interactable;
            hint.SetActive(true);
            break;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        foreach (var interactable in collision.GetComponents<IInteractable>())
        {
            if (interactable == _interactableInRange)
            {
                _interactableInRange = null;
            }
        }
        // The hint stays visible if the collider that left was not the one being tracked.
        if (_interactableInRange == null) hint.SetActive(false);
    }
}
