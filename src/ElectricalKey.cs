using UnityEngine;

/// <summary>
/// The memory puzzle's reward: Interact does nothing, the key enters the inventory only through
/// AddToInventory.
/// </summary>
public class ElectricalKey : MonoBehaviour, IInteractable
{
    [SerializeField] private Sprite spriteInventory;
    public string Name => "Ключ";
    public Sprite SpriteInventory => spriteInventory;

    public bool CanInteract()
    {
        return true;
    }

    public void Interact(GameObject interactor, GameObject hint)
    {
    }

    public void AddToInventory()
    {
        SoundService.Play("ItemPickup");
        Inventory.Instance.AddItemInventory(gameObject);
    }
}
