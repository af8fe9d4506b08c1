/*
 * Once the player holds the nameNeedObject item, interacting hides the hint, plays a sound,
 * removes that item from the inventory and destroys this object.
 */
using UnityEngine;


public class DyeInteract : MonoBehaviour, IInteractable
{
    private string nameNeedObject = "Растворитель";

    public string Name => "Краска";

    public bool CanInteract()
    {
        return Inventory.Instance.FindItemInInventory(nameNeedObject);
    }

    public void Interact(GameObject interactor, GameObject hint)
    {
        if (CanInteract())
        {
            hint.SetActive(false);
            SoundService.Play("PaintDry");
            Inventory.Instance.RemoveItemInventory(nameNeedObject);
            Destroy(gameObject);
        }
    }
}
