/*
 * Pickup that carries the same name as the item DyeInteract consumes. It plays a sound, adds
 * itself to the inventory and deactivates its object.
 */
using UnityEngine;

public class SolventInteract : MonoBehaviour, IInteractable
{
    [SerializeField] private Sprite spriteInventory;

    public string Name => "Растворитель";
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
