using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds the menu scene's screens as the scene holds them: an inspector reference a test leaves
/// unset gets a blank object (art, texts, buttons, groups), a screen referenced from several
/// places is one object, and lists get rows.
/// </summary>
public class MenuScene
{
    const int Rows = 20;
    readonly Dictionary<Type, Component> m_Screens = new Dictionary<Type, Component>();

    /// <summary>The scene's one screen of this type, built on first use.</summary>
    public T Screen<T>(Action<T> inspector = null) where T : Component
    {
        return (T)Build(typeof(T), null, true, c => inspector?.Invoke((T)c));
    }

    /// <summary>A part of a screen that is not shared (a tutorial group, a row).</summary>
    public T Part<T>(Transform parent = null) where T : Component
    {
        return (T)Build(typeof(T), parent, false, null);
    }

    Component Build(Type type, Transform parent, bool shared, Action<Component> inspector)
    {
        if (shared && m_Screens.TryGetValue(type, out Component screen) && screen != null) return screen;
        // A screen the menu scene itself already holds (Scenes.BuildMenu) is that one.
        if (shared && typeof(UnityEngine.Object).GetMethod("FindObjectOfType").MakeGenericMethod(type).Invoke(null, null) is Component held) return m_Screens[type] = held;
        GameObject go = new GameObject(type.Name);
        go.SetActive(false);
        go.transform.parent = parent;
        Component c = go.AddComponent(type);
        if (shared) m_Screens[type] = c;
        inspector?.Invoke(c);
        Wire(c, go.transform);
        go.SetActive(true);
        return c;
    }

    void Wire(object target, Transform parent)
    {
        for (Type t = target.GetType(); t != null && t.Assembly == typeof(MainMenuMasterUI).Assembly; t = t.BaseType)
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && Blank(f.GetValue(target)))
                    f.SetValue(target, Make(f.FieldType, f.Name, parent, true));
    }

    static bool Blank(object value)
    {
        return value == null || (value is UnityEngine.Object o && o == null);
    }

    object Make(Type type, string name, Transform parent, bool shared)
    {
        if (type == typeof(GameObject))
        {
            GameObject go = new GameObject(name);
            go.transform.parent = parent;
            return go;
        }
        if (typeof(MonoBehaviour).IsAssignableFrom(type) && type.Assembly == typeof(MainMenuMasterUI).Assembly)
            return Build(type, shared ? null : parent, shared, null);
        if (typeof(Component).IsAssignableFrom(type))
        {
            GameObject go = new GameObject(name);
            go.transform.parent = parent;
            return go.AddComponent(type);
        }
        if (typeof(UnityEngine.Object).IsAssignableFrom(type))
        {
            UnityEngine.Object asset = (UnityEngine.Object)Activator.CreateInstance(type, true);
            asset.name = name;
            Wire(asset, parent);
            return asset;
        }
        Type element = type.IsArray ? type.GetElementType() : type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) ? type.GetGenericArguments()[0] : null;
        if (element == null) return null;
        IList rows = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(element));
        if (typeof(UnityEngine.Object).IsAssignableFrom(element) || element.IsValueType)
            for (int i = 0; i < Rows; i++)
                rows.Add(element.IsValueType ? Activator.CreateInstance(element) : Make(element, name + i, parent, false));
        if (!type.IsArray) return rows;
        Array array = Array.CreateInstance(element, rows.Count);
        rows.CopyTo(array, 0);
        return array;
    }
}
