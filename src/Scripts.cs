/*
 * Always interactable: it removes the nameNeedObject item from the inventory without first
 * checking that the item is held, activates objectActivate, and deactivates itself.
 */
using UnityEngine;

public class Scripts : MonoBehaviour, IInteractable
{
    [SerializeField] private GameObject objectActivate;

    private string nameNeedObject => "Баллон";

    public bool CanInteract()
    {
        return true;
    }

    public void Interact(GameObject interactor, GameObject hint)
    {
        Inventory.Instance.RemoveItemInventory(nameNeedObject);
        objectActivate.SetActive(true);

        gameObject.SetActive(false);
    }

}
