/*
 * Holds one InputAction per game command in static fields that are created once and shared by
 * every scene builder. Components that need a command get it through Ref, and Find looks one up by
 * its name among these same instances, so a lookup and a reference for one command reach the same
 * action object.
 */
using UnityEngine.InputSystem;

/// <summary>
/// The input actions of the game, one per name, made once and shared by every scene
/// (Engine.Reset clears the device, not the actions).
/// </summary>
public static class Controls
{
    public static readonly InputAction Move = new InputAction("Move");
    public static readonly InputAction Sprint = new InputAction("Sprint");
    public static readonly InputAction Interact = new InputAction("Interact");
    public static readonly InputAction DialogueNext = new InputAction("DialogueNext");
    public static readonly InputAction LightAttack = new InputAction("LightAttack");
    public static readonly InputAction HeavyAttack = new InputAction("HeavyAttack");
    public static readonly InputAction ShockAttack = new InputAction("ShockAttack");
    public static readonly InputAction DebugMenuTrigger = new InputAction("DebugMenuTrigger");
    public static readonly InputAction Flash = new InputAction("Flash");
    public static readonly InputAction Reload = new InputAction("Reload");
    public static readonly InputAction Journal = new InputAction("Journal");
    public static readonly InputAction CloseJournal = new InputAction("CloseJournal");
    public static readonly InputAction Pause = new InputAction("Pause");

    /// <summary>
    /// Static initializers run in textual order, so this array is built only after the thirteen
    /// actions above exist. Moved above them, it would hold nulls. A new action must be listed here
    /// too, or Find will not see it.
    /// </summary>
    private static readonly InputAction[] All =
    {
        Move, Sprint, Interact, DialogueNext, LightAttack, HeavyAttack, ShockAttack,
        DebugMenuTrigger, Flash, Reload, Journal, CloseJournal, Pause
    };

    /// <summary>
    /// Scans All in order and compares each name with ordinal, case-sensitive equality. It returns
    /// the first match, or null when none matches: Find("Move") gives Move, and Find("move") gives
    /// null.
    /// </summary>
    public static InputAction Find(string name)
    {
        foreach (InputAction a in All)
        {
            if (a.name == name)
            {
                return a;
            }
        }
        return null;
    }

    /// <summary>
    /// Each call wraps the shared action in a new InputActionReference, the form the builders pass
    /// into component fields.
    /// </summary>
    public static InputActionReference Ref(InputAction a)
    {
        return InputActionReference.Create(a);
    }
}
