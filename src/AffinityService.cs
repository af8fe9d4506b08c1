using UnityEngine;

/// <summary>
/// The player's affinity: scene events raise or lower it, the endings read it.
/// </summary>
public class AffinityService : MonoBehaviour
{
    public static AffinityService Instance { get; private set; }

    [SerializeField] private int affinity;

    private void Awake()
    {
        Instance = this;
    }

    public int GetAffinity()
    {
        return affinity;
    }

    /// <summary>
    /// A negative value lowers the affinity.
    /// </summary>
    public void AddAffinity(int value)
    {
        affinity += value;
    }
}
