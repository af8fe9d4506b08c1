/*
 * Drives the game from typed lines. Main loads MainMenu, then for each line Act turns it into a
 * button click, input action, movement, teleport or wait. Engine.Run then advances the frames for
 * the seconds returned, and Print writes only what changed. OnSceneLoaded builds a scene when it
 * loads and leaves its name in loadedScene, which the next Print consumes to reset its snapshots.
 * The snapshots live in static fields that persist between prints. A refused line returns 0, so no
 * frames run and nothing is printed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.U2D.Animation;
using UnityEngine.UI;

/// <summary>
/// The start: builds each scene when it loads, then plays the player's typed lines
/// and prints what changed on screen after each.
/// </summary>
public static class Game
{
    /// <summary>
    /// Guards Install so the sceneLoaded handler is added once; a second subscription would build
    /// every scene twice.
    /// </summary>
    private static bool installed;
    /// <summary>
    /// Non-null means a scene has loaded since the last print; Print reports it and sets it back to
    /// null.
    /// </summary>
    private static string loadedScene;

    // What was last printed. Keyed by reference: destroyed objects compare equal to null.
    private static readonly Dictionary<GameObject, (string name, GameObject parent)> shown =
        new Dictionary<GameObject, (string, GameObject)>(ReferenceEqualityComparer.Instance);
    private static readonly Dictionary<TMP_Text, string> texts =
        new Dictionary<TMP_Text, string>(ReferenceEqualityComparer.Instance);
    private static readonly Dictionary<Component, string> looks =
        new Dictionary<Component, string>(ReferenceEqualityComparer.Instance);
    /// <summary>
    /// Count of AudioDevice.Played entries already printed.
    /// </summary>
    private static int soundsSeen;
    private static float? health;
    private static Vector3? playerAt;

    public static void Install()
    {
        if (installed)
        {
            return;
        }
        installed = true;
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    private static void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        loadedScene = scene.name;
        // Any other scene name builds nothing.
        switch (scene.name)
        {
            case "MainMenu":
                Menus.BuildMainMenu();
                break;
            case "Level1":
                Level1.Build();
                break;
            case "DeathMenu":
                Menus.BuildDeathMenu();
                break;
        }
    }

    public static int Main(string[] args)
    {
        Engine.Reset();
        Install();
        // Install runs before this load so that the MainMenu load reaches OnSceneLoaded.
        SceneManager.LoadScene("MainMenu");
        // One print before any input reports the first scene.
        Print();
        string line;
        while (!Application.QuitRequested && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            // Blank lines and lines starting with # are skipped without running frames.
            if (line.Length == 0 || line.StartsWith("#"))
            {
                continue;
            }
            // Echoing redirected input puts each command in the transcript next to its output.
            if (Console.IsInputRedirected)
            {
                Console.WriteLine("> " + line);
            }
            float seconds = Act(line);
            if (seconds > 0)
            {
                Engine.Run(seconds);
                Print();
            }
        }
        return 0;
    }

    /// <summary>
    /// Does one typed act; returns how long the frames then run, 0 when the line was refused.
    /// </summary>
    private static float Act(string line)
    {
        // Splits off the verb with at most one cut, so "move 1 0" gives "move" and "1 0". The line
        // was trimmed and is non-empty, so words[0] always exists. The remainder is trimmed
        // because extra spaces after the verb stay in it.
        string[] words = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        string rest = words.Length > 1 ? words[1].Trim() : "";
        // Every accepted act runs at least a tenth of a second of frames so the game can react.
        const float frames = 0.1f;
        switch (words[0])
        {
            case "click":
                Button button = FindButton(rest);
                if (button == null)
                {
                    return Refuse("no such button: " + rest);
                }
                // Invokes the listeners directly, without any pointer event.
                button.onClick.Invoke();
                return frames;
            case "press":
            case "hold":
            case "release":
                InputAction action = Controls.Find(rest);
                if (action == null)
                {
                    return Refuse("no such action: " + rest);
                }
                if (words[0] == "press")
                {
                    InputDevice.Press(action);
                }
                else if (words[0] == "hold")
                {
                    InputDevice.Hold(action);
                }
                else
                {
                    InputDevice.Release(action);
                }
                return frames;
            case "move":
            case "mouse":
                if (!TryVector(rest, out Vector2 v))
                {
                    return Refuse("unknown command: " + line);
                }
                if (words[0] == "move")
                {
                    InputDevice.SetValue(Controls.Move, v);
                }
                else
                {
                    InputDevice.SetMouse(v);
                }
                return frames;
            case "goto":
                // Both lookups take the first match among active objects, so with duplicate names
                // which one wins is unspecified.
                GameObject player = Find(go => go.CompareTag("Player"));
                GameObject target = Find(go => go.name == rest);
                if (player == null)
                {
                    return Refuse("no player here");
                }
                if (target == null)
                {
                    return Refuse("no such object: " + rest);
                }
                Vector3 p = target.transform.position;
                // Keeps the player's own z and takes only x and y from the target.
                player.transform.position = new Vector3(p.x, p.y, player.transform.position.z);
                return frames;
            case "wait":
                // Parsing uses the invariant culture, so "0.5" works under any locale; zero,
                // negatives and non-numbers are refused.
                if (!float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out float s) || s <= 0)
                {
                    return Refuse("unknown command: " + line);
                }
                // A shorter wait is raised to the minimum: "wait 0.05" runs 0.1 seconds.
                return Math.Max(s, frames);
            default:
                return Refuse("unknown command: " + line);
        }
    }

    private static float Refuse(string message)
    {
        Console.WriteLine(message);
        return 0;
    }

    private static bool TryVector(string text, out Vector2 v)
    {
        // Needs exactly two numbers: "1 0" gives (1, 0), while "1" or "1 0 2" fail. v is zeroed
        // first because an out parameter must be set on every path.
        string[] parts = text.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        v = new Vector2(0, 0);
        if (parts.Length != 2
            || !float.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)
            || !float.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float y))
        {
            return false;
        }
        v = new Vector2(x, y);
        return true;
    }

    private static Button FindButton(string name)
    {
        // Returns the first button with that name that is active, enabled and interactable; the
        // search is unsorted.
        foreach (Button b in UnityEngine.Object.FindObjectsByType<Button>(FindObjectsSortMode.None))
        {
            if (b.gameObject.name == name && b.gameObject.activeInHierarchy && b.enabled && b.interactable)
            {
                return b;
            }
        }
        return null;
    }

    private static GameObject Find(Predicate<GameObject> match)
    {
        foreach (GameObject go in Active())
        {
            if (match(go))
            {
                return go;
            }
        }
        return null;
    }

    /// <summary>
    /// Going through Transform reaches every GameObject, since each one has a Transform.
    /// </summary>
    private static List<GameObject> Active()
    {
        var list = new List<GameObject>();
        foreach (Transform t in UnityEngine.Object.FindObjectsByType<Transform>(FindObjectsSortMode.None))
        {
            if (t.gameObject.activeInHierarchy)
            {
                list.Add(t.gameObject);
            }
        }
        return list;
    }

    /// <summary>
    /// Prints what changed on screen since the last print.
    /// </summary>
    private static void Print()
    {
        List<GameObject> now = Active();
        // After a scene change only the scene name is printed, not every object as shown. Clearing
        // texts makes each non-empty text print again, while looks print nothing until they next
        // change.
        bool sceneChanged = loadedScene != null;
        if (sceneChanged)
        {
            Console.WriteLine("scene " + loadedScene);
            loadedScene = null;
            texts.Clear();
            looks.Clear();
        }
        else
        {
            PrintShownAndHidden(now);
        }
        // Rebuilt from scratch on every print, so an object that vanishes is reported only once.
        shown.Clear();
        foreach (GameObject go in now)
        {
            Transform parent = go.transform.parent;
            shown[go] = (go.name, parent != null ? parent.gameObject : null);
        }

        PrintTexts();
        PrintLooks();
        PrintSounds();

        HealthService hs = HealthService.Instance;
        float? h = hs != null ? hs.CurrentHealth : (float?)null;
        // Health prints only when a HealthService exists and the value differs from the last one
        // seen.
        if (h != null && h != health)
        {
            Console.WriteLine("health " + Number(h.Value));
        }
        health = h;

        GameObject player = Find(go => go.CompareTag("Player"));
        Vector3? at = player != null ? player.transform.position : (Vector3?)null;
        // The position prints after moving more than 0.01 from the last printed spot, since
        // playerAt only updates on a print. Steps of 0.006 print nothing at first, but after two
        // steps 0.012 prints.
        if (at != null && (playerAt == null || (at.Value - playerAt.Value).magnitude > 0.01f))
        {
            Console.WriteLine("player at " + Number(at.Value.x) + ", " + Number(at.Value.y));
            playerAt = at;
        }
        else if (at == null)
        {
            playerAt = null;
        }

        if (Application.QuitRequested)
        {
            Console.WriteLine("quit");
        }
    }

    /// <summary>
    /// Only the topmost object of what appeared or went together is named.
    /// </summary>
    private static void PrintShownAndHidden(List<GameObject> now)
    {
        var appeared = new HashSet<GameObject>(ReferenceEqualityComparer.Instance);
        foreach (GameObject go in now)
        {
            if (!shown.ContainsKey(go))
            {
                appeared.Add(go);
            }
        }
        foreach (GameObject go in now)
        {
            Transform parent = go.transform.parent;
            // Only roots of what appeared are named: a new parent with ten new children prints one
            // line.
            if (appeared.Contains(go) && (parent == null || !appeared.Contains(parent.gameObject)))
            {
                Console.WriteLine("shown " + go.name);
            }
        }

        var still = new HashSet<GameObject>(now, ReferenceEqualityComparer.Instance);
        var gone = new HashSet<GameObject>(ReferenceEqualityComparer.Instance);
        foreach (GameObject go in shown.Keys)
        {
            if (!still.Contains(go))
            {
                gone.Add(go);
            }
        }
        foreach (KeyValuePair<GameObject, (string name, GameObject parent)> entry in shown)
        {
            GameObject parent = entry.Value.parent;
            // ReferenceEquals is used because the stored parent may be destroyed, and Unity's ==
            // would call it null. A destroyed parent is still checked against gone, so only true
            // roots print.
            if (gone.Contains(entry.Key) && (ReferenceEquals(parent, null) || !gone.Contains(parent)))
            {
                Console.WriteLine("hidden " + entry.Value.name);
            }
        }
    }

    private static void PrintTexts()
    {
        var current = new Dictionary<TMP_Text, string>(ReferenceEqualityComparer.Instance);
        foreach (TMP_Text t in UnityEngine.Object.FindObjectsByType<TMP_Text>(FindObjectsSortMode.None))
        {
            if (!t.gameObject.activeInHierarchy || !t.enabled)
            {
                continue;
            }
            // Newlines become " / " so each text stays on one output line.
            string text = (t.text ?? "").Replace("\n", " / ");
            current[t] = text;
            bool isNew = !texts.TryGetValue(t, out string before);
            // A new text prints only if it is non-empty; a known text prints on any change,
            // including to empty.
            if ((isNew && text.Length > 0) || (!isNew && before != text))
            {
                Console.WriteLine("text " + t.gameObject.name + ": " + text);
            }
        }
        // Rebuilt from current, so texts that went inactive drop out and count as new when they
        // return.
        texts.Clear();
        foreach (KeyValuePair<TMP_Text, string> entry in current)
        {
            texts[entry.Key] = entry.Value;
        }
    }

    /// <summary>
    /// Images, sprites and skins that changed while shown: their sprite, fill, or "off".
    /// </summary>
    private static void PrintLooks()
    {
        var current = new Dictionary<Component, string>(ReferenceEqualityComparer.Instance);
        foreach (Image i in UnityEngine.Object.FindObjectsByType<Image>(FindObjectsSortMode.None))
        {
            // A disabled image is just "off". Otherwise it shows the sprite name or "blank", plus
            // the fill when below 1, for example "Bar fill 0.5".
            current[i] = !i.enabled ? "off" : (i.sprite != null ? i.sprite.name : "blank")
                + (i.fillAmount < 1f ? " fill " + Number(i.fillAmount) : "");
        }
        foreach (SpriteRenderer r in UnityEngine.Object.FindObjectsByType<SpriteRenderer>(FindObjectsSortMode.None))
        {
            current[r] = !r.enabled ? "off" : r.sprite != null ? r.sprite.name : "blank";
        }
        foreach (SpriteLibrary l in UnityEngine.Object.FindObjectsByType<SpriteLibrary>(FindObjectsSortMode.None))
        {
            current[l] = l.spriteLibraryAsset != null ? "skin " + l.spriteLibraryAsset.name : "no skin";
        }
        foreach (KeyValuePair<Component, string> entry in current)
        {
            // Only changes print; a component seen for the first time prints nothing.
            if (looks.TryGetValue(entry.Key, out string before) && before != entry.Value)
            {
                Console.WriteLine("image " + entry.Key.gameObject.name + ": " + entry.Value);
            }
        }
        looks.Clear();
        foreach (KeyValuePair<Component, string> entry in current)
        {
            looks[entry.Key] = entry.Value;
        }
    }

    /// <summary>
    /// A sound played several times in a row is printed once with a count.
    /// </summary>
    private static void PrintSounds()
    {
        List<string> played = AudioDevice.Played;
        // If the list is shorter than what was already printed, counting starts over from its
        // beginning.
        if (soundsSeen > played.Count)
        {
            soundsSeen = 0;
        }
        int i = soundsSeen;
        while (i < played.Count)
        {
            int j = i;
            // Groups consecutive repeats: Step, Step, Door prints "sound Step x2" and then "sound
            // Door".
            while (j < played.Count && played[j] == played[i])
            {
                j++;
            }
            Console.WriteLine("sound " + played[i] + (j - i > 1 ? " x" + (j - i) : ""));
            i = j;
        }
        soundsSeen = played.Count;
    }

    private static string Number(float f)
    {
        // Up to two decimals in the invariant culture: 3.14159 gives "3.14" and 2 gives "2".
        return f.ToString("0.##", CultureInfo.InvariantCulture);
    }
}
