using System;
using TMPro;
using UnityEngine;

/// <summary>
/// Shows one dialogue line by line, one line per DialogueNext press; the player stands still until
/// the last line is passed.
/// </summary>
public class DialogueManager : MonoBehaviour
{
    public static DialogueManager Instance { get; private set; }

    [SerializeField] private GameObject dialoguePanel;
    [SerializeField] private TMP_Text speakerText;
    [SerializeField] private TMP_Text lineText;

    public bool IsActive { get; private set; }

    private Dialogue _dialogue;
    private int _lineIndex;
    private MainCharacterMovement _mainCharacterMovement;
    private GameObject _hint;
    private Action _onDialogueEnd;

    private void Awake()
    {
        Instance = this;
        InputService.OnDialogueNextPressed += ShowNextLine;
    }

    private void OnDestroy()
    {
        InputService.OnDialogueNextPressed -= ShowNextLine;
    }

    public void StartDialogue(Dialogue dialogue, MainCharacterMovement mainCharacterMovement, GameObject hint,
        Action onDialogueEnd)
    {
        _dialogue = dialogue;
        _lineIndex = 0;
        _mainCharacterMovement = mainCharacterMovement;
        _hint = hint;
        _onDialogueEnd = onDialogueEnd;

        IsActive = true;
        dialoguePanel.SetActive(true);
        speakerText.text = dialogue.speakerName;
        lineText.text = dialogue.lines[0];
        _mainCharacterMovement.enabled = false;
        _hint.SetActive(false);
    }

    /// <summary>
    /// Passing the last line closes the panel, gives movement and the hint back, then runs the
    /// trigger's end event.
    /// </summary>
    private void ShowNextLine()
    {
        if (!IsActive) return;

        _lineIndex++;
        if (_lineIndex < _dialogue.lines.Length)
        {
            lineText.text = _dialogue.lines[_lineIndex];
            return;
        }

        dialoguePanel.SetActive(false);
        IsActive = false;
        _mainCharacterMovement.enabled = true;
        _hint.SetActive(true);
        _onDialogueEnd();
    }
}
