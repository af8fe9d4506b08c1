/*
 * Pickup that plays a sound, adds the photo to the inventory and deactivates its object instead of
 * destroying it.
 */
using UnityEngine;

public class Pictures : MonoBehaviour, IInteractable
{
    [SerializeField] private Sprite spriteInventory;

    public string Name => "Снимок";
    public Sprite SpriteInventory => spriteInventory;

    public bool CanInteract()
    {
        return true;
    }

    public void Interact(GameObject interactor, GameObject hint)
    {
        SoundService.Play("ItemPickup");
        Inventory.Instance.AddItemInventory(gameObject);
        gameObject.SetActive(false);
    }
}
