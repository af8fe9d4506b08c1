/*
 * Runs an elevator: when the generator state allows, interacting opens a floor panel, and a floor
 * chosen on ElevatorPanelUI teleports the player to that floor's anchor. MoveToFloor is attached
 * to the panel's OnFloorRequested event only while the menu is open. A move records the new
 * CurrentFloor, closes the menu and plays the fade. Between 1.3 and 2 seconds after the jump, the
 * camera confiner's oversize window is briefly enabled.
 */
using System.Collections;
using Unity.Cinemachine;
using UnityEngine;

public class ElevatorController : MonoBehaviour, IInteractable
{
    [Header("UI")]
    [SerializeField] private GameObject elevatorPanelUI;
    [SerializeField] private ElevatorPanelUI panelUI;

    [Header("Перемещение")] 
    [SerializeField] private Animator fadeTransition; 
    [SerializeField] private Transform floor1Position;
    [SerializeField] private Transform floor2Position;
    [SerializeField] private Transform floor3Position;
    [SerializeField] private GameObject cinemachineCamera;

    private MainCharacterMovement _mainCharacterMovement;
    private GameObject _interactor;
    private GameObject _hint;
    private bool _opened = false;

    public void Interact(GameObject interactor, GameObject hint)
    {
        if (CanInteract())
        {
            _interactor = interactor;
            _hint = hint;
            _mainCharacterMovement = interactor.GetComponent<MainCharacterMovement>();
            ToggleElevatorMenu();
        }
    }

    public bool CanInteract()
    {
        return MainCharacterParameters.Instance.GetStateGenerator();
    }

    /// <summary>
    /// Subscribing on open and unsubscribing on close keeps a single handler attached. MoveToFloor
    /// closes the menu itself, which also detaches it.
    /// </summary>
    public void ToggleElevatorMenu()
    {
        _opened = !_opened;

        if (_opened)
        {
            panelUI.OnFloorRequested += MoveToFloor;
        }
        else
        {
            panelUI.OnFloorRequested -= MoveToFloor;
        }

        _mainCharacterMovement.enabled = !_opened;
        elevatorPanelUI.SetActive(_opened);
        _hint.SetActive(!_opened);
    }

    private void MoveToFloor(int floorIndex)
    {
        // Сначала проверяем, не пустая ли ссылка вообще (если игрок выбрал очень быстро)
        if (_mainCharacterMovement == null || _interactor == null)
        {
            Debug.LogWarning("MoveToFloor вызван, но лифт не инициализирован.");
            ToggleElevatorMenu(); // Закрываем панель на всякий случай
            return;
        }

        // Picking the current floor only shows a notice and leaves the menu open, so the player
        // can choose again.
        if (floorIndex == MainCharacterParameters.Instance.CurrentFloor)
        {
            NotificationManager.Instance.ShowNotification("Уже на этаже " + floorIndex);
            return;
        }

        // An index outside 1 to 3, or an unassigned anchor, gives null, and the request is ignored
        // with the menu still open.
        Transform targetTransform = floorIndex switch
        {
            1 => floor1Position,
            2 => floor2Position,
            3 => floor3Position,
            _ => null
        };

        if (targetTransform == null)
        {
            return;
        }
        
        SoundService.Play("ElevatorMovement");
        MainCharacterParameters.Instance.CurrentFloor = floorIndex;
        // The menu closes before the teleport. The fade trigger and the position change happen in
        // the same frame.
        ToggleElevatorMenu(); //закрываем меню после выбора
        fadeTransition.SetTrigger("Transition");
        _interactor.transform.position = targetTransform.position;

        CinemachineConfiner2D confiner = cinemachineCamera.GetComponent<CinemachineConfiner2D>();
        // Both coroutines start now: the window is switched on 1.3 s after the move and off at 2
        // s, so it stays on for about 0.7 s.
        StartCoroutine(ToggleOversizeWindowWithDelay(confiner, 1.3f));
        StartCoroutine(ToggleOversizeWindowWithDelayFalse(confiner, 2f));
    }

    private IEnumerator ToggleOversizeWindowWithDelay(CinemachineConfiner2D confiner, float delaySeconds)
    {
        yield return new WaitForSeconds(delaySeconds);
        SetOversizeWindowEnabled(confiner, true);
    }
    
    private IEnumerator ToggleOversizeWindowWithDelayFalse(CinemachineConfiner2D confiner, float delaySeconds)
    {
        yield return new WaitForSeconds(delaySeconds);
        SetOversizeWindowEnabled(confiner, false);
    }
    
    public static void SetOversizeWindowEnabled(CinemachineConfiner2D confiner, bool enabled)
    {
        if (confiner == null) return;

        // The settings are read into a local, changed and assigned back, so the confiner receives
        // the new value before its cache is rebuilt.
        var oversize = confiner.OversizeWindow;
        oversize.Enabled = enabled;
        confiner.OversizeWindow = oversize;

        confiner.InvalidateBoundingShapeCache();
    }
}
