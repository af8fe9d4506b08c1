using UnityEngine;

public class DebugMenu : MonoBehaviour
{
    [SerializeField] GameObject uiPanel;

    void Awake()
    {
        // Hides this whole object, not uiPanel; Start waits until reactivated.
        gameObject.SetActive(false);
    }
}
