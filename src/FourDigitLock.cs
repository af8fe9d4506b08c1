/*
 * Runs a combination lock UI in which each cell holds a digit from 0 to 9, shown by a sprite, and
 * plus/minus buttons step a cell with wrap-around. After every step the digits are joined into a
 * string and compared with rightCode. On a match the lock closes its UI, deactivates itself, then
 * opens and interacts with the door, passing along the player and hint stored by Interact.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

[Serializable]
public class Digit
{
    public UnityEngine.UI.Image imageDigit;
    public int numberDigit;
}

public class FourDigitLock : MonoBehaviour, IInteractable
{
    [SerializeField] private List<Digit> cellsLock = new List<Digit>();
    [SerializeField] private List<Sprite> digitImages = new List<Sprite>();
    [SerializeField] private GameObject fourDigitLockUI;
    [SerializeField] private string rightCode = "1234";
    [SerializeField] private DoorController door;
    private string _checkCode;
    
    private MainCharacterMovement _mainCharacterMovement;
    private GameObject _interactor;
    private GameObject _hint;
    private bool opened = false;

    private void CheckRightCode()
    {
        _checkCode = "";
        // Each digit adds exactly one character, so four cells set to 1, 2, 3 and 4 build "1234".
        foreach (Digit cell in cellsLock)
        {
            _checkCode += cell.numberDigit.ToString();
        }

        if (_checkCode == rightCode)
        {
            ToggleLock();
            gameObject.SetActive(false);
            door.Open();
            door.Interact(_interactor, _hint);
        }
    }

    public void PositiveCode(int numberCell)
    {
        // Steps wrap around: 9 goes to 0 here, and 0 goes to 9 in NegativeCode. The digit indexes
        // digitImages, which must hold sprites for 0 to 9 in order.
        if (cellsLock[numberCell].numberDigit < 9)
            cellsLock[numberCell].numberDigit += 1;
        else
            cellsLock[numberCell].numberDigit = 0;
        cellsLock[numberCell].imageDigit.sprite = digitImages[cellsLock[numberCell].numberDigit];
        CheckRightCode();
    }
    
    public void NegativeCode(int numberCell)
    {
        if (cellsLock[numberCell].numberDigit > 0)
            cellsLock[numberCell].numberDigit -= 1;
        else
            cellsLock[numberCell].numberDigit = 9;
        cellsLock[numberCell].imageDigit.sprite = digitImages[cellsLock[numberCell].numberDigit];
        CheckRightCode();
    }
    
    public void Interact(GameObject interactor, GameObject hint)
    {
        if (CanInteract())
        {
            _interactor = interactor;
            _hint = hint;
            _mainCharacterMovement = interactor.GetComponent<MainCharacterMovement>();
            ToggleLock();
        }
    }

    public bool CanInteract()
    {
        return gameObject.activeSelf;
    }

    public void ToggleLock()
    {
        opened = !opened;
        _mainCharacterMovement.enabled = !opened;
        fourDigitLockUI.SetActive(opened);
        _hint.SetActive(!opened);
    }
}
