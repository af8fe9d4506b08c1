/*
 * Pickup that plays a sound, adds the key to the inventory, turns off the assigned dialogueTrigger
 * and destroys the scene object. The dialogueTrigger field must be set because it is dereferenced
 * without a check.
 */
using UnityEngine;

public class InteractKeyRoom : MonoBehaviour, IInteractable
{
    [SerializeField] private Sprite spriteInventory;
    public DialogueTrigger dialogueTrigger;

    public string Name => "Ключ от комнаты";
    public Sprite SpriteInventory => spriteInventory;

    public bool CanInteract()
    {
        return true;
    }

    public void Interact(GameObject interactor, GameObject hint)
    {
        SoundService.Play("ItemPickup");
        Inventory.Instance.AddItemInventory(gameObject);
        dialogueTrigger.enabled = false;
        Destroy(gameObject);
    }
}
