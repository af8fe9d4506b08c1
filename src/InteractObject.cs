/*
 * A note in the world. Interacting plays an optional sound, shows the note sprite in the shared
 * viewer and freezes the player's movement. The first opening also adds the sprite to the notes
 * list and shows a notification. The object then completes an optional quest goal, toggles two
 * optional objects and destroys itself.
 */
using UnityEngine;

public class InteractObject : MonoBehaviour, IInteractable
{
    [SerializeField] private Sprite objectSprite;
    [SerializeField] private AudioClip interactSound;
    [SerializeField] private GameObject objectActivate, objecDeactivate;

    private MainCharacterMovement _playerMovement;
    /// <summary>
    /// Keeps the sprite from being added to the notes list twice.
    /// </summary>
    private bool _isRaised = false;

    [SerializeField] private string associatedGoalId = "";

    private void Open()
    {
        InteractObjectService.Instance.OpenSprite(objectSprite);
        _playerMovement.enabled = false;

        if (!_isRaised)
        {
            ListNotes.Instance.AddNotes(objectSprite);
            _isRaised = true;
            NotificationManager.Instance.ShowNotification("Записка добавлена");
        }
    }

    public void Interact(GameObject interactor, GameObject hint)
    {
        if (interactSound)
        {
            SoundService.Play(interactSound);
        }
        // Stored before the early return, because Open uses it to disable this player's movement.
        _playerMovement = interactor.GetComponent<MainCharacterMovement>();
        // While the viewer is open, the note stays in place to be read once the viewer is closed.
        if (InteractObjectService.Instance.IsOpened()) return;
        Open();
        if (!string.IsNullOrEmpty(associatedGoalId) && QuestManager.Instance != null)
        {
            QuestManager.Instance.CompleteGoal(associatedGoalId);
        }
        if (objectActivate) objectActivate.SetActive(true);
        if (objecDeactivate) objecDeactivate.SetActive(false);

        // The note object is removed once it has been read.
        Destroy(gameObject);
    }

    public bool CanInteract()
    {
        return true;
    }
}
