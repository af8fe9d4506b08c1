/*
 * Pickup that is always available; it plays a sound, adds the picklock to the inventory and
 * destroys the scene object.
 */
using UnityEngine;

public class InteractPicklock : MonoBehaviour, IInteractable
{
    [SerializeField] private Sprite spriteInventory;

    public string Name => "Отмычка";
    public Sprite SpriteInventory => spriteInventory;

    public bool CanInteract()
    {
        return true;
    }

    public void Interact(GameObject interactor, GameObject hint)
    {
        SoundService.Play("ItemPickup");

        Inventory.Instance.AddItemInventory(gameObject);
        Destroy(gameObject);
    }
}
