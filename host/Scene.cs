using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// What the editor does for a scene: creates objects, adds their scripts and hands them inspector values.
/// Art is a blank placeholder: a still-empty field of an engine or NGUI type gets a child object named
/// after the field, so labels, sprites, sounds and buttons exist without drawing anything.
/// </summary>
public static class Scene
{
    public static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent.transform, false);
        }
        if (!active)
        {
            go.SetActive(false);
        }
        return go;
    }

    public static T Add<T>(GameObject parent, string name, bool active = true) where T : Component
    {
        return Obj(name, parent, active).AddComponent<T>();
    }

    /// <summary> Fills every empty public field whose type is not the game's own. </summary>
    public static T Fill<T>(T c) where T : Component
    {
        foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (f.IsNotSerialized || f.GetValue(c) is object v && !(v is UnityEngine.Object o && o == null))
            {
                continue;
            }
            Type t = f.FieldType;
            object value = Placeholder(t, f.Name, c.gameObject);
            if (value == null && t.IsArray && Outside(t.GetElementType()))
            {
                Array a = Array.CreateInstance(t.GetElementType(), 1);
                a.SetValue(Placeholder(t.GetElementType(), f.Name + "0", c.gameObject), 0);
                value = a;
            }
            if (value != null)
            {
                f.SetValue(c, value);
            }
        }
        return c;
    }

    static bool Outside(Type t)
    {
        return typeof(UnityEngine.Object).IsAssignableFrom(t) && t.Assembly == typeof(GameObject).Assembly;
    }

    static object Placeholder(Type t, string name, GameObject owner)
    {
        if (!Outside(t))
        {
            return null;
        }
        if (t == typeof(GameObject))
        {
            return Obj(name, owner);
        }
        if (t == typeof(Transform))
        {
            return Obj(name, owner).transform;
        }
        if (typeof(Component).IsAssignableFrom(t))
        {
            return t.IsAbstract ? null : Obj(name, owner).AddComponent(t);
        }
        return t.IsAbstract ? null : Activator.CreateInstance(t);
    }

    public static T Fill<T>(GameObject parent, string name, bool active = true) where T : Component
    {
        return Fill(Add<T>(parent, name, active));
    }
}
