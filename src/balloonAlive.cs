/*
 * Inventory item with a name and an inventory sprite; interacting with it has no effect.
 */
using UnityEngine;

public class balloonAlive : MonoBehaviour, IInteractable
{
    [SerializeField] private Sprite spriteInventory;
    public string Name => "Надутый шарик";
    public Sprite SpriteInventory => spriteInventory;

    public bool CanInteract()
    {
        return true;
    }

    public void Interact(GameObject interactor, GameObject hint)
    {
        
    }
}
