using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds the menu scene's screens as the scene holds them: an inspector reference left unset gets
/// a blank object (art, texts, buttons, groups; a screen or sub-screen starts hidden until its code
/// opens it), a screen referenced from several places is one object, and lists get rows.
/// </summary>
public class MenuScene
{
    const int Rows = 20;
    /// <summary>Parts that each screen holds its own of, rather than the scene's one.</summary>
    static readonly Type[] s_OwnParts = { typeof(StarUI), typeof(TutorialGroup), typeof(PartUI), typeof(RobotRigSetup), typeof(BuildRobotDisplayMesh) };
    readonly Dictionary<Type, UnityEngine.Object> m_Shared = new Dictionary<Type, UnityEngine.Object>();

    /// <summary>An asset or object that every screen referring to its type shares.</summary>
    public void Share(UnityEngine.Object shared)
    {
        m_Shared[shared.GetType()] = shared;
    }

    /// <summary>The scene's one screen of this type, built on first use.</summary>
    public T Screen<T>(Action<T> inspector = null) where T : Component
    {
        return (T)Build(typeof(T), null, true, c => inspector?.Invoke((T)c));
    }

    /// <summary>A part of a screen that is not shared (a tutorial group, a row).</summary>
    public T Part<T>(Transform parent) where T : Component
    {
        return (T)Build(typeof(T), parent, false, null);
    }

    Component Build(Type type, Transform parent, bool shared, Action<Component> inspector)
    {
        if (shared && m_Shared.TryGetValue(type, out UnityEngine.Object screen) && screen != null) return (Component)screen;
        // The screens built by hand (Scenes.BuildMenu) are the ones the others point at.
        Component inScene = shared ? (Component)typeof(UnityEngine.Object).GetMethod("FindObjectOfType").MakeGenericMethod(type).Invoke(null, null) : null;
        if (inScene != null) return (Component)(m_Shared[type] = inScene);
        GameObject go = new GameObject(type.Name);
        go.SetActive(false);
        go.transform.parent = parent;
        Component c = go.AddComponent(type);
        if (shared) m_Shared[type] = c;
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
            go.SetActive(!(name.EndsWith("Screen") || name.EndsWith("ScreenGroup")));
            return go;
        }
        if (typeof(MonoBehaviour).IsAssignableFrom(type) && type.Assembly == typeof(MainMenuMasterUI).Assembly)
        {
            bool own = !shared || s_OwnParts.Contains(type);
            return Build(type, own ? parent : null, !own, null);
        }
        if (typeof(Component).IsAssignableFrom(type))
        {
            GameObject go = new GameObject(name);
            go.transform.parent = parent;
            return go.AddComponent(type);
        }
        if (typeof(UnityEngine.Object).IsAssignableFrom(type))
        {
            if (m_Shared.TryGetValue(type, out UnityEngine.Object sharedAsset)) return sharedAsset;
            UnityEngine.Object asset = (UnityEngine.Object)Activator.CreateInstance(type, true);
            asset.name = name;
            Wire(asset, parent);
            return asset;
        }
        Type element = type.IsArray ? type.GetElementType() : type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) ? type.GetGenericArguments()[0] : null;
        if (element == null) return null;
        IList rows = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(element));
        if (typeof(UnityEngine.Object).IsAssignableFrom(element) || element == typeof(Color))
            for (int i = 0; i < Rows; i++)
                rows.Add(element == typeof(Color) ? Color.white : Make(element, name + i, parent, false));
        if (!type.IsArray) return rows;
        Array array = Array.CreateInstance(element, rows.Count);
        rows.CopyTo(array, 0);
        return array;
    }
}
