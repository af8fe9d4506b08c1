using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty world, with Level1 built as the example builds it.
/// </summary>
public abstract class World
{
    protected World()
    {
        Engine.Reset();
        // Static state of the scripts outlives the world, as it outlives a scene in the game.
        foreach (var field in typeof(InputService).Assembly.GetTypes()
                     .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                     .Where(f => !f.IsInitOnly && !f.IsLiteral && typeof(Delegate).IsAssignableFrom(f.FieldType)))
            field.SetValue(null, null);
        typeof(MainCharacterParameters).GetField("_instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        GameState.gameState = State.isGame;
        Game.Install();
        SceneManager.LoadScene("Level1");
        Engine.Step();
    }

    protected static GameObject Find(string name) =>
        UnityEngine.Object.FindObjectsByType<Transform>(FindObjectsInactive.Include, FindObjectsSortMode.None)
            .Select(t => t.gameObject).FirstOrDefault(g => g.name == name)
        ?? throw new InvalidOperationException("no object " + name);

    protected static T Find<T>(string name) where T : Component => Find(name).GetComponent<T>();

    protected static GameObject Player => GameObject.FindWithTag("Player");

    /// <summary>The player stands at the object; the physics then reports what overlaps.</summary>
    protected static void GoTo(string name)
    {
        Player.transform.position = Find(name).transform.position;
        Engine.Run(0.1f);
    }

    /// <summary>The player walks up to the object and presses Interact.</summary>
    protected static void Use(string name)
    {
        GoTo(name);
        Press(Controls.Interact);
    }

    protected static void Press(InputAction action)
    {
        InputDevice.Press(action);
        Engine.Run(0.1f);
    }

    protected static void Click(string button)
    {
        Find<UnityEngine.UI.Button>(button).onClick.Invoke();
        Engine.Run(0.1f);
    }

    protected static string Text(string name) => Find<TMPro.TMP_Text>(name).text;

    protected static string Note => Text("NotificationText");

    protected static int Heard(string sound) => AudioDevice.Played.Count(s => s == sound);

    protected static bool Shown(string name) => Find(name).activeInHierarchy;
}
