/*
 * Pickup item: interacting plays the pickup sound, adds this object to the inventory and hides it
 * in the scene.
 */
using UnityEngine;

public class Instruction : MonoBehaviour, IInteractable
{
    [SerializeField] private Sprite spriteInventory;
    public string Name => "Инструкция к взрывчатке";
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
