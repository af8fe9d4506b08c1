/*
 * Turns clicks on three floor buttons into OnFloorRequested events carrying floors 1, 2 and 3.
 * Unassigned buttons are skipped.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ElevatorPanelUI : MonoBehaviour
{
    [SerializeField] private Button buttonFloor1;
    [SerializeField] private Button buttonFloor2;
    [SerializeField] private Button buttonFloor3;

    public event Action<int> OnFloorRequested;

    private void OnEnable()
    {
        if (buttonFloor1 != null) 
            buttonFloor1.onClick.AddListener(() => OnFloorRequested?.Invoke(1));
        if (buttonFloor2 != null) 
            buttonFloor2.onClick.AddListener(() => OnFloorRequested?.Invoke(2));
        if (buttonFloor3 != null) 
            buttonFloor3.onClick.AddListener(() => OnFloorRequested?.Invoke(3));
    }

    /// <summary>
    /// RemoveAllListeners clears the listeners added in OnEnable, so disabling and re-enabling the
    /// panel does not raise a floor twice per click.
    /// </summary>
    private void OnDisable()
    {
        if (buttonFloor1 != null) 
            buttonFloor1.onClick.RemoveAllListeners();
        if (buttonFloor2 != null) 
            buttonFloor2.onClick.RemoveAllListeners();
        if (buttonFloor3 != null) 
            buttonFloor3.onClick.RemoveAllListeners();
    }
}
