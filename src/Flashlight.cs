/*
 * Controls a cursor-aimed flashlight whose battery drains while it is lit. Each frame of normal
 * play outside a dialogue, it rotates toward the mouse and handles reload and toggle input. It
 * also drains charge on a timer and turns the light off once the charge reaches zero. Reloading
 * consumes one battery item from the inventory and refills the charge to 100.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;

public class Flashlight : MonoBehaviour
{ 
    [SerializeField] private InputActionReference onFlash;
    [SerializeField] private InputActionReference reloadFlash;
    [SerializeField] private GameObject pointRotateFlashlight;
    [SerializeField] private GameObject objectFlashlight; 
    private bool _activateFlash = false;
    
    [Header("UI objects flashlight")]
    [SerializeField] private GameObject UIObjectFlashlight;
    [SerializeField] private Image lineChargeFlashlight;
    private float _chargeBattery = 100f;
    private bool _noChargeBattery = false; 
    private float _timer = 0f;
    private string _nameNeedObject = "Батарейка";
    
    [Header("Время и расчет разрядки")]
    [SerializeField][Range(0.1f,2f)] private float timeDischarge = 1f;//секунды
    [SerializeField][Min(1)] private float valueDischarge = 1f;//проценты

    private void Start()
    {
        lineChargeFlashlight.fillAmount = _chargeBattery / 100;
    }

    private void OnEnable()
    {
        onFlash.action.Enable();
        reloadFlash.action.Enable();
    }

    private void OnDisable()
    {
        onFlash.action.Disable();
        reloadFlash.action.Disable();
    }

    private void Update()
    {
        if (GameState.gameState == State.isGame && !DialogueManager.Instance.IsActive)
        {
            RotateFlashlight();

            if (reloadFlash.action.triggered)
            {
                ReloadFlashlight();
            }
            
            // The toggle input is only read while charge remains, so an empty flashlight cannot be
            // switched on until it is reloaded.
            if (_chargeBattery > 0)
            {
                if (onFlash.action.triggered)
                {
                    ActivateFlashlight();
                }
                
                if (_activateFlash)
                    DischargeFlashlight();
            }
            
            // Runs once per depletion because the flag stops repeated calls, and Reload clears the
            // flag. Charge only drains while the light is lit, so this toggle switches it off.
            if (_noChargeBattery == false && _chargeBattery <= 0f)
            {
                _noChargeBattery = true;
                ActivateFlashlight();
            }
        }
    }

    private void ReloadFlashlight()
    {
        if (Inventory.Instance.FindItemInInventory(_nameNeedObject))
        {
            Inventory.Instance.RemoveItemInventory(_nameNeedObject);
            _chargeBattery = 100;
            _noChargeBattery = false;
            lineChargeFlashlight.fillAmount = _chargeBattery / 100;
        }
        else
            NotificationManager.Instance.ShowNotification($"Предмета \"{_nameNeedObject}\" нет в инвентаре");
    }

    /// <summary>
    /// The timer counts up to timeDischarge, then one frame resets it and removes valueDischarge
    /// percent. With 1 s and 1 %, a full charge lasts a little over 100 s. With a step of 3, the
    /// charge goes from 1 to -2, which still counts as empty.
    /// </summary>
    private void DischargeFlashlight()
    {
        if (_timer < timeDischarge)
        {
            _timer += Time.deltaTime;
        }
        else
        {
            _timer = 0f;
            _chargeBattery -= valueDischarge;
            lineChargeFlashlight.fillAmount = _chargeBattery / 100;
        }
    }

    public void ActivateFlashlight()
    {
        if (!_activateFlash)
        {
            SoundService.Play("FlashlightOn");
            objectFlashlight.SetActive(true);
            UIObjectFlashlight.SetActive(true);
            _activateFlash = true;
        }
        else
        {
            SoundService.Play("FlashlightOff");
            objectFlashlight.SetActive(false);
            UIObjectFlashlight.SetActive(false);
            _activateFlash = false;
        }
        
    }

    private void RotateFlashlight()
    {
        Vector3 direction = Camera.main.ScreenToWorldPoint(Mouse.current.position.ReadValue()) - pointRotateFlashlight.transform.position;
        // Atan2 gives the angle from the +X axis, and subtracting 90 makes the object's up axis
        // face the cursor. For example, a cursor directly to the right gives 0 - 90 = -90 degrees.
        float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg - 90f;
        pointRotateFlashlight.transform.rotation = Quaternion.Euler(0f, 0f, angle); 
    } 
}
