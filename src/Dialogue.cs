using UnityEngine;

/// <summary>
/// One conversation: who speaks and the lines shown one after another.
/// </summary>
[CreateAssetMenu(menuName = "Dialogue/Dialogue")]
public class Dialogue : ScriptableObject
{
    public string speakerName;
    public string[] lines;
}
