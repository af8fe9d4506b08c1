/*
 * Interactable that can be used only while the canister item is in the inventory. Using it
 * consumes that item, swaps the closed elevator object for the open one, completes an optional
 * quest goal and marks the generator as on in the character parameters.
 */
using UnityEngine;

public class Generator : MonoBehaviour, IInteractable
{
    [SerializeField] private GameObject elevatorClose, elevatorOpen;

    private string nameNeedObject => "Канистра";

    [SerializeField] private string associatedGoalId = "";

    public bool CanInteract()
    {
        return Inventory.Instance.FindItemInInventory(nameNeedObject);
    }

    public void Interact(GameObject interactor, GameObject hint)
    {
        SoundService.Play("CanisterPour");
        Inventory.Instance.RemoveItemInventory(nameNeedObject);
        elevatorClose.SetActive(false);
        elevatorOpen.SetActive(true);
        // An empty goal id means no goal is tied to this generator.
        if (!string.IsNullOrEmpty(associatedGoalId) && QuestManager.Instance != null)
        {
            QuestManager.Instance.CompleteGoal(associatedGoalId);
        }
        MainCharacterParameters.Instance.SetOnGenerator();
    }
}
