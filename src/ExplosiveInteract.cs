/*
 * A pickup that can always be interacted with: it plays a sound, adds itself to the inventory
 * under the name below and then hides itself.
 */
using UnityEngine;

public class ExplosiveInteract : MonoBehaviour, IInteractable
{
    [SerializeField] private Sprite spriteInventory;
    
    public string Name => "Взрывчатка";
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
