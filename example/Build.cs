using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What a scene or prefab file would hold, made in code: objects, components and the field wiring
/// the inspector would have done.
/// </summary>
static class Build
{
    public static GameObject Obj(string name, Transform parent = null, params Type[] types)
    {
        var g = new GameObject(name, types);
        if (parent != null) g.transform.SetParent(parent, false);
        return g;
    }

    /// <summary>A UI object: a RectTransform of the given size.</summary>
    public static GameObject Ui(string name, Transform parent, float width = 100, float height = 100, params Type[] types)
    {
        var g = new GameObject(name, typeof(RectTransform));
        g.GetComponent<RectTransform>().sizeDelta = new Vector2(width, height);
        if (parent != null) g.transform.SetParent(parent, false);
        foreach (Type t in types) g.AddComponent(t);
        if (g.GetComponent<Button>() != null) { g.AddComponent<Image>(); Ui("Text", g.transform, width, height, typeof(Text)); }
        return g;
    }

    public static GameObject Inactive(GameObject g) { g.SetActive(false); return g; }

    public static BoxCollider Box(GameObject g, float x, float y, float z)
    {
        var c = g.AddComponent<BoxCollider>();
        c.size = new Vector3(x, y, z);
        return c;
    }

    /// <summary>
    /// Gives every empty engine-typed public field of the script a blank placeholder child named
    /// after the field (under the given parent, else the script's object). The game's own script
    /// types and the named fields are left for explicit wiring.
    /// </summary>
    public static T Fill<T>(T script, Transform under = null, params string[] skip) where T : Component
    {
        under = under ?? script.transform;
        bool ui = under is RectTransform;
        foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            Type t = f.FieldType;
            if (f.GetValue(script) is UnityEngine.Object o && o != null || Array.IndexOf(skip, f.Name) >= 0) continue;
            if (!typeof(UnityEngine.Object).IsAssignableFrom(t) || t.Assembly != typeof(GameObject).Assembly) continue;
            object value;
            if (t == typeof(AudioClip)) value = AudioClip.Create(f.Name, 44100, 1, 44100, false);
            else if (t == typeof(Texture2D)) value = new Texture2D();
            else if (t == typeof(Sprite)) value = Resources.Load(f.Name, typeof(Sprite));
            else
            {
                GameObject child = ui ? Ui(f.Name, under) : Obj(f.Name, under);
                if (t == typeof(GameObject)) value = child;
                else if (t == typeof(Transform) || t == typeof(RectTransform)) value = child.transform;
                else value = child.GetComponent(t) ?? child.AddComponent(t);
                if (t == typeof(Button)) { child.AddComponent<Image>(); Ui("Text", child.transform, 100, 100, typeof(Text)); }
            }
            f.SetValue(script, value);
        }
        return script;
    }
}
