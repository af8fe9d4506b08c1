/*
 * Pickup item whose Name is the same literal the generator checks for. Interacting plays a sound,
 * adds this object to the inventory and hides it in the scene.
 */
using UnityEngine;

public class Canister : MonoBehaviour, IInteractable
{
    [SerializeField] private Sprite spriteInventory;

    public string Name => "Канистра";
    public Sprite SpriteInventory => spriteInventory;

    public bool CanInteract()
    {
        return true;
    }

    public void Interact(GameObject interactor, GameObject hint)
    {
        SoundService.Play("CanisterPickup");
        Inventory.Instance.AddItemInventory(gameObject);
        gameObject.SetActive(false);
    }
}
