using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Small helpers for building scenes in code.
/// </summary>
public static class Build
{
    private static readonly Dictionary<string, Sprite> Sprites = new Dictionary<string, Sprite>();
    private static readonly Dictionary<string, AudioClip> Clips = new Dictionary<string, AudioClip>();

    /// <summary>
    /// A new GameObject; x, y are its local position under the parent.
    /// </summary>
    public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, string tag = null, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        if (tag != null)
        {
            go.tag = tag;
        }
        if (!active)
        {
            go.SetActive(false);
        }
        return go;
    }

    /// <summary>
    /// Adds a T and sets its fields by name, as the inspector would.
    /// </summary>
    public static T Add<T>(GameObject go, params (string field, object value)[] fields) where T : Component
    {
        T c = go.AddComponent<T>();
        foreach (var (field, value) in fields)
        {
            Inspector.Set(c, field, value);
        }
        return c;
    }

    public static Sprite Sprite(string name)
    {
        if (!Sprites.TryGetValue(name, out Sprite s) || s == null)
        {
            s = new Sprite(name);
            Sprites[name] = s;
        }
        return s;
    }

    public static AudioClip Clip(string name)
    {
        if (!Clips.TryGetValue(name, out AudioClip c) || c == null)
        {
            c = new AudioClip(name);
            Clips[name] = c;
        }
        return c;
    }

    public static TMP_Text Text(string name, Transform parent, string text = "")
    {
        var t = Obj(name, parent).AddComponent<TextMeshProUGUI>();
        t.text = text;
        return t;
    }

    public static Image Image(string name, Transform parent, Sprite sprite = null)
    {
        var image = Obj(name, parent).AddComponent<Image>();
        image.sprite = sprite;
        return image;
    }

    public static Button Button(string name, Transform parent, UnityAction onClick = null)
    {
        GameObject go = Image(name, parent).gameObject;
        var button = go.AddComponent<Button>();
        if (onClick != null)
        {
            button.onClick.AddListener(onClick);
        }
        return button;
    }

    /// <summary>
    /// A button's caption: a text under it, named after it.
    /// </summary>
    public static void Label(Button button, string text)
    {
        Text(button.name + "Label", button.transform, text);
    }

    /// <summary>
    /// A trigger collider w x h: a box of that size, a circle of diameter w, or a rectangle of points.
    /// </summary>
    public static T Trigger<T>(GameObject go, float w, float h) where T : Collider2D
    {
        T c = go.AddComponent<T>();
        c.isTrigger = true;
        var rect = new[]
        {
            new Vector2(-w / 2, -h / 2), new Vector2(w / 2, -h / 2),
            new Vector2(w / 2, h / 2), new Vector2(-w / 2, h / 2)
        };
        switch (c)
        {
            case BoxCollider2D box:
                box.size = new Vector2(w, h);
                break;
            case CircleCollider2D circle:
                circle.radius = w / 2;
                break;
            case PolygonCollider2D polygon:
                polygon.points = rect;
                break;
            case EdgeCollider2D edge:
                edge.points = new[] { rect[0], rect[1], rect[2], rect[3], rect[0] };
                break;
        }
        return c;
    }
}
