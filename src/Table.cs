/*
 * Opens or closes the memory puzzle panel on each interaction, freezing the player's movement
 * while it is open. After every toggle, if the inventory holds an item with the name below, the
 * table deactivates itself. Once that item is held, the table disappears at the next toggle.
 */
using UnityEngine;

public class Table : MonoBehaviour, IInteractable
{
    [SerializeField] private GameObject gamePanelUI;
    private string nameNeedObject = "Ключ";

    private MainCharacterMovement _mainCharacterMovement;
    private GameObject _hint;
    private bool opened = false;
    
    public void Interact(GameObject interactor, GameObject hint)
    {
        if (CanInteract())
        {
            _hint = hint;
            _mainCharacterMovement = interactor.GetComponent<MainCharacterMovement>();
            Lock();
        }
    }

    public bool CanInteract()
    {
        return gameObject.activeSelf;
    }
    
    public void Lock()
    {
        opened = !opened;
        _mainCharacterMovement.enabled = !opened;
        gamePanelUI.SetActive(opened);
        if (opened)
        {
            MemoryPuzzleUI.Instance?.StartPuzzle();
        } 
        else
        {
            NotificationManager.Instance?.ShowNotification("");
            MemoryPuzzleUI.Instance?.HidePuzzle();
        }
        _hint.SetActive(!opened);
        if (Inventory.Instance.FindItemInInventory(nameNeedObject))
        {
            gameObject.SetActive(false);
        }
    }
}
