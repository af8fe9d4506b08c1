using UnityEngine;

public class DebugMenu : MonoBehaviour
{
    [SerializeField] GameObject uiPanel;

    void Awake()
    {
        // Hides only uiPanel; the debug key shows and hides it.
        uiPanel.SetActive(false);
        InputService.OnDebugMenuTriggerPressed += TogglePanel;
    }

    void OnDestroy()
    {
        InputService.OnDebugMenuTriggerPressed -= TogglePanel;
    }

    void TogglePanel()
    {
        uiPanel.SetActive(!uiPanel.activeSelf);
    }
}
