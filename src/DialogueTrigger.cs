using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Starts its dialogue on interaction; onDialogueEnd is where a scene wires what the conversation
/// leads to (affinity, CheckEnd).
/// </summary>
public class DialogueTrigger : MonoBehaviour, IInteractable
{
    [SerializeField] protected Dialogue dialogue;
    [SerializeField] private UnityEvent onDialogueEnd;

    /// <summary>
    /// The player's movement, known once the player has interacted.
    /// </summary>
    public MainCharacterMovement MainCharacterMovement { get; private set; }

    /// <summary>
    /// Refused while the player cannot move, that is while a dialogue or a panel is open.
    /// </summary>
    public virtual bool CanInteract()
    {
        return enabled && dialogue != null &&
            (MainCharacterMovement == null || MainCharacterMovement.enabled);
    }

    public void Interact(GameObject interactor, GameObject hint)
    {
        MainCharacterMovement = interactor.GetComponent<MainCharacterMovement>();
        if (CanInteract())
        {
            DialogueManager.Instance.StartDialogue(dialogue, MainCharacterMovement, hint, onDialogueEnd.Invoke);
        }
    }
}
