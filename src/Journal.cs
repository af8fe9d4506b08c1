using UnityEngine;
using UnityEngine.InputSystem;

/// <summary>
/// Класс для активации журнала
/// </summary>
public class Journal : MonoBehaviour
{
    /// <summary>
    /// Кнопка для открытия журнала
    /// </summary>
    [SerializeField] private InputActionReference openJournal;

    /// <summary>
    /// Кнопка для закрытия журнала
    /// </summary>
    [SerializeField] private InputActionReference closeJournal;

    /// <summary>
    /// Окно журнала
    /// </summary>
    [SerializeField] private GameObject windowJournal;

    /// <summary>
    /// Метод для включения кнопок
    /// </summary>
    private void OnEnable()
    {
        openJournal.action.Enable();
        closeJournal.action.Enable();
    }

    /// <summary>
    /// метод для отключения кнопок
    /// </summary>
    private void OnDisable()
    {
        openJournal.action.Disable();
        closeJournal.action.Disable();
    }

    /// <summary>
    /// Метод для определения нажатия клавиши
    /// </summary>
    private void Update()
    {
        // The journal does not react outside gameplay or while a dialogue is open.
        if (GameState.gameState != State.isGame || DialogueManager.Instance.IsActive) return;
        
        // The open key toggles the window, so pressing it again closes the journal.
        if (openJournal.action.triggered)
        {
            if (windowJournal.activeSelf) CloseJournal();
            else OpenJournal();
        }

        // The close key only matters while the window is shown. Pressing it on a closed journal
        // does nothing.
        if (windowJournal.activeSelf && closeJournal.action.triggered)
        {
            CloseJournal();
        }
    }

    /// <summary>
    /// Метод для открытия журнала
    /// </summary>
    private void OpenJournal()
    {
        windowJournal.SetActive(true);
    }

    /// <summary>
    /// Метод для закрытия журнала
    /// </summary>
    private void CloseJournal()
    {
        windowJournal.SetActive(false);
    }
}
