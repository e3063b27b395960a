// The start, part 2: the typed commands that stand for taps and native calls, and the screen
// listing. A component is "active" when its object is live and active in the hierarchy; several
// active components of one type are numbered #1, #2, ... in the order the engine made their
// objects, the same order `screen` lists them in.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class HostCommands
{
    static readonly Assembly s_Game = typeof(Login).Assembly;

    /// <summary>Active components whose class is named typeName, in a stable order.</summary>
    public static List<Component> Active(string typeName)
    {
        List<Component> found = new List<Component>();
        foreach (GameObject go in Engine.LiveObjects)
        {
            if (!go.activeInHierarchy) continue;
            foreach (Component c in go.GetComponents<Component>())
                if (c.GetType().Name == typeName) found.Add(c);
        }
        return found;
    }

    /// <summary>click &lt;component&gt;[#n] &lt;method&gt; [arg]: calls the method (any access) on
    /// that active component, converting arg to the parameter's type. Returns an error text, or
    /// null when the method was called (what it throws is logged like the engine does).</summary>
    public static string Click(string target, string method, string arg)
    {
        string typeName = target;
        int index = 1;
        int hash = target.IndexOf('#');
        if (hash >= 0)
        {
            typeName = target.Substring(0, hash);
            if (!int.TryParse(target.Substring(hash + 1), out index) || index < 1) return "bad number in " + target;
        }

        List<Component> list = Active(typeName);
        if (list.Count == 0) return "no active " + typeName;
        if (index > list.Count) return "only " + list.Count + " active " + typeName;
        Component c = list[index - 1];

        int wanted = arg == null ? 0 : 1;
        List<MethodInfo> candidates = new List<MethodInfo>();
        for (Type t = c.GetType(); t != null; t = t.BaseType)
            foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (m.Name == method && m.GetParameters().Length == wanted && !m.ContainsGenericParameters) candidates.Add(m);
        if (candidates.Count == 0)
            return typeName + " has no method " + method + (wanted == 0 ? " without arguments" : " with one argument");

        foreach (MethodInfo m in candidates)
        {
            object[] args = null;
            if (wanted == 1)
            {
                object value;
                if (!Convert(arg, m.GetParameters()[0].ParameterType, out value)) continue;
                args = new[] { value };
            }

            try
            {
                m.Invoke(c, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            return null;
        }
        return "cannot give \"" + arg + "\" to " + typeName + "." + method;
    }

    static bool Convert(string text, Type type, out object value)
    {
        value = null;
        try
        {
            if (type == typeof(string) || type == typeof(object)) value = text;
            else if (type.IsEnum) value = Enum.Parse(type, text, true);
            else if (type == typeof(bool)) value = text == "1" || bool.Parse(text);
            else if (type == typeof(int) || type == typeof(long) || type == typeof(float) || type == typeof(double))
                value = System.Convert.ChangeType(double.Parse(text, CultureInfo.InvariantCulture), type, CultureInfo.InvariantCulture);
            else return false;
            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }

    /// <summary>The open screens (active UIBase components, Login, Main, and root scripts or what
    /// sits directly on the UI layer when they show text), each with the text of its active labels
    /// and inputs and the buttons the game wired in code; the game's items inside a screen are
    /// listed under it with their own.</summary>
    public static string Screen()
    {
        GameObject layer = CommonLocal.Instance != null ? CommonLocal.Instance.UILayer : null;
        List<Component> screens = new List<Component>();
        foreach (GameObject go in Engine.LiveObjects)
        {
            if (!go.activeInHierarchy) continue;
            foreach (Component c in go.GetComponents<Component>())
            {
                if (c.GetType().Assembly != s_Game) continue;
                bool onRoot = go.transform.parent == null;
                bool onLayer = layer != null && go.transform.parent == layer.transform;
                if (c is UIBase || c is Login || c is Main) screens.Add(c);
                else if ((onRoot || onLayer) && HasText(go, go)) screens.Add(c);
            }
        }

        StringBuilder sb = new StringBuilder();
        foreach (Component s in screens)
        {
            sb.Append(Title(s)).Append('\n');
            Texts(s.gameObject, s.gameObject, "  ", sb);
        }
        return sb.ToString();
    }

    static string Title(Component c)
    {
        List<Component> same = Active(c.GetType().Name);
        return same.Count > 1 ? c.GetType().Name + "#" + (same.IndexOf(c) + 1) : c.GetType().Name;
    }

    /// <summary>True when a screen or a game script other than the one on the start object.</summary>
    static bool OwnScript(GameObject go, GameObject start, out Component script)
    {
        script = null;
        foreach (Component c in go.GetComponents<Component>())
        {
            if (c.GetType().Assembly != s_Game) continue;
            if (c is UIBase && go != start) return true;
            if (go != start && script == null) script = c;
        }
        return false;
    }

    static void Texts(GameObject go, GameObject start, string indent, StringBuilder sb)
    {
        if (!go.activeInHierarchy) return;
        Component item;
        if (OwnScript(go, start, out item)) return; // a screen of its own, listed by itself
        if (item != null)
        {
            if (!HasText(go, go)) return;
            sb.Append(indent).Append(Title(item)).Append('\n');
            indent += "  ";
            start = go;
        }

        UILabel label = go.GetComponent<UILabel>();
        if (label != null && label.enabled && !string.IsNullOrEmpty(label.text))
            sb.Append(indent).Append(go.name).Append(": ").Append(NGUIText.StripSymbols(label.text).Replace("\n", "\\n")).Append('\n');
        UIInput input = go.GetComponent<UIInput>();
        if (input != null)
            sb.Append(indent).Append(go.name).Append(" (input): ").Append(input.value).Append('\n');
        // Buttons the game wired itself (onClick set in code): tapped with "click UIButton#n OnClick".
        UIButton button = go.GetComponent<UIButton>();
        if (button != null && button.enabled && button.onClick.Count > 0)
            sb.Append(indent).Append(Title(button)).Append(' ').Append(go.name).Append(" (button)\n");

        for (int i = 0; i < go.transform.childCount; i++)
            Texts(go.transform.GetChild(i).gameObject, start, indent, sb);
    }

    /// <summary>True when an active label with text, an input or a button wired in code is in the
    /// subtree (not inside another screen).</summary>
    static bool HasText(GameObject go, GameObject start)
    {
        if (!go.activeInHierarchy) return false;
        Component item;
        if (OwnScript(go, start, out item)) return false;
        UILabel label = go.GetComponent<UILabel>();
        if (label != null && label.enabled && !string.IsNullOrEmpty(label.text)) return true;
        if (go.GetComponent<UIInput>() != null) return true;
        UIButton button = go.GetComponent<UIButton>();
        if (button != null && button.enabled && button.onClick.Count > 0) return true;
        for (int i = 0; i < go.transform.childCount; i++)
            if (HasText(go.transform.GetChild(i).gameObject, start)) return true;
        return false;
    }
}
