/*
 * Interactable that opens and closes a mini-game panel, freezing the player's movement while it is
 * open and starting or exiting the sequence game to match. Each Lock call flips the open state.
 * Once the item named in nameNeedObject, the same name the deflated balloon item reports, is in
 * the inventory, this object is replaced by a dialogue object.
 */
using UnityEngine;

public class BoyGame : MonoBehaviour, IInteractable
{
    [SerializeField] private GameObject gamePanelUI;
    [SerializeField] private GameObject boyDialogue;
    private MainCharacterMovement _mainCharacterMovement;
    private GameObject _hint;
    private bool opened;
    private string nameNeedObject = "Сдутый шарик";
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
        // Each call flips the state, so the same interaction both opens and closes the panel.
        opened = !opened;
        _mainCharacterMovement.enabled = !opened;
        gamePanelUI.SetActive(opened);
        if (opened)
        {
            SequenceGame.Instance?.ShowRules();
        }
        else
        {
            NotificationManager.Instance?.ShowNotification("");
            SequenceGame.Instance?.ExitGame();
        }

        // The hint is hidden while the panel is open and shown again when it closes.
        _hint.SetActive(!opened);

        // Checked after every toggle, whether opening or closing.
        if (Inventory.Instance.FindItemInInventory(nameNeedObject))
        {
            gameObject.SetActive(false);
            boyDialogue.SetActive(true);
        }
        
    }
}
