/*
 * Contract for objects the player can interact with; Name and SpriteInventory have default
 * implementations returning an empty name and null.
 */
using UnityEngine;

public interface IInteractable
{
    void Interact(GameObject interactor, GameObject hint);
    bool CanInteract();

    public string Name => "";
    public Sprite SpriteInventory => null;
}
