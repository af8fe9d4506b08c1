/*
 * Picking the bottle up restores health by 1 and adds it to the inventory. If the player already
 * holds the nameNeedObject item, that item is swapped for BalloonAlive and BoyDialogue is
 * activated.
 */
using UnityEngine;

public class InteractGasBottle : MonoBehaviour, IInteractable
{
    [SerializeField] private Sprite spriteInventory;
    private string nameNeedObject = "Сдутый шарик";
    public GameObject BalloonAlive;
    public GameObject BoyDialogue;

    public string Name => "Баллон";
    public Sprite SpriteInventory => spriteInventory;

    public bool CanInteract()
    {
        return true;
    }

    public void Interact(GameObject interactor, GameObject hint)
    {
        HealthService.Instance.Restore(1f);
        SoundService.Play("ItemPickup");

        if (Inventory.Instance.FindItemInInventory(nameNeedObject))
        {
            Inventory.Instance.RemoveItemInventory(nameNeedObject);
            // The bottle is added in both branches, and the scene object is destroyed after the
            // branch.
            Inventory.Instance.AddItemInventory(gameObject);
            Inventory.Instance.AddItemInventory(BalloonAlive);
            BoyDialogue.SetActive(true);
        }
        else
        {
            Inventory.Instance.AddItemInventory(gameObject);
        }

        Destroy(gameObject);
    }
}
