/*
 * Turns input messages into static actions that other code subscribes to, one action per input.
 * Each private method raises its matching action only if that action has subscribers.
 */
using System;
using UnityEngine;

public class InputService : MonoBehaviour
{
    public static Action OnInteractPressed;
    public static Action OnDialogueNextPressed;
    public static Action OnLightAttackPressed;
    public static Action OnShockAttackPressed;
    public static Action OnHeavyAttackPressed;
    public static Action OnDebugMenuTriggerPressed;
    InputService _instance;

    private void OnInteract()
    {
        OnInteractPressed?.Invoke();
    }
    private void OnDialogueNext()
    {
        OnDialogueNextPressed?.Invoke();
    }
    private void OnLightAttack()
    {
        OnLightAttackPressed?.Invoke();
    }
    private void OnHeavyAttack()
    {
        OnHeavyAttackPressed?.Invoke();
    }
    private void OnShockAttack()
    {
        OnShockAttackPressed?.Invoke();
    }
    private void OnDebugMenuTrigger()
    {
        OnDebugMenuTriggerPressed?.Invoke();
    }

    void Awake()
    {
        if (!_instance)
        {
            _instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }
    void OnDestroy()
    {
        // Only the debug menu action is cleared on destroy; the other static actions keep their
        // subscribers.
        OnDebugMenuTriggerPressed = null;    
    }
}
