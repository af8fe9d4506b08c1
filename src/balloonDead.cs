/*
 * Inventory item whose Name is the same literal BoyGame looks for. Interacting does nothing;
 * AddToInventory plays the pickup sound and adds the object without hiding it.
 */
using UnityEngine;

public class balloonDead : MonoBehaviour, IInteractable
{
    [SerializeField] private Sprite spriteInventory;
    public string Name => "Сдутый шарик";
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
