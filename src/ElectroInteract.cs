/*
 * Opens and closes the electroshield panel on each interaction, hiding the hint and freezing
 * player movement while the panel is open.
 */
using UnityEngine;

public class ElectroInteract : MonoBehaviour, IInteractable
{
    [SerializeField] private GameObject electroshieldWindowObject;
    private bool isOpenWindow;
    private MainCharacterMovement _mainCharacterMovement;
    private GameObject _hint;

    public void TogglePanel()
    {
        // TogglePanel needs Interact to have cached _hint and _mainCharacterMovement first. Values
        // are read before the flag flips, so opening (flag false) hides the hint, stops movement
        // and shows the panel, and the next call reverses all three.
        _hint.SetActive(isOpenWindow);
        _mainCharacterMovement.enabled = isOpenWindow;
        electroshieldWindowObject.SetActive(!isOpenWindow);
        isOpenWindow = !isOpenWindow;
    }

    public bool CanInteract()
    {
        return true;
    }

    public void Interact(GameObject interactor, GameObject hint)
    {
        _hint = hint;
        _mainCharacterMovement = interactor.GetComponent<MainCharacterMovement>();
        TogglePanel();
    }
}
