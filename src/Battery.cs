using UnityEngine;

/// <summary>
/// A pickup: one interaction adds it to the inventory and hides it from the scene; the flashlight
/// spends it on a reload.
/// </summary>
public class Battery : MonoBehaviour, IInteractable
{
    [SerializeField] private Sprite spriteInventory;

    public string Name => "Батарейка";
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
