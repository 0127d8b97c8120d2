using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

// Starts the game as Unity does (the boot scene first) in a fresh world.
public static class Game
{
    static List<(FieldInfo field, object value)> statics;

    public static void Start(string prefsPath = null, string serverPath = null)
    {
        EngineHost.Reset();
        ResetStatics();
        Scenes.Register();
        EngineHost.PlayerPrefsPath = prefsPath;
        PlayFab.PlayFabStandIn.Open(serverPath);
        EngineHost.LoadScene("Boot");
    }

    // The game's static fields back to what a newly started process has: their first values seen, with no
    // objects or handlers of an earlier world, and their collections emptied.
    static void ResetStatics()
    {
        if (statics == null)
            statics = typeof(Loading).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters)
                .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                .Where(f => !f.IsLiteral).Select(f => (f, f.GetValue(null) switch
                {
                    UnityEngine.Object => null,
                    Delegate d => Delegate.Combine(d.GetInvocationList().Where(h => h.Target is not UnityEngine.Object).ToArray()),
                    var v => v
                })).ToList();
        foreach (var (f, v) in statics)
        {
            if (v is IList l && l.Count == 0) l.Clear();
            if (v is IDictionary d && d.Count == 0) d.Clear();
            if (!f.IsInitOnly) f.SetValue(null, v);
        }
    }
}

// The player's commands, one a line: wait, tap, type, mouse, key, show.
public static class Commands
{
    public static string Execute(string line)
    {
        var p = line.Trim().Split(' ', 2);
        var rest = p.Length > 1 ? p[1] : "";
        try
        {
            switch (p[0])
            {
                case "": return "";
                case "wait": EngineHost.Run(float.Parse(rest, CultureInfo.InvariantCulture)); return "";
                case "tap": { var a = rest.Split(' ', 3); return Frame(Tap(a[0], a.Length > 1 ? a[1] : null, a.Length > 2 ? a[2] : null)); }
                case "type": { var a = rest.Split(' ', 2); return Frame(Type(a[0], a.Length > 1 ? a[1] : "")); }
                case "mouse":
                    {
                        var a = rest.Split(' ');
                        EngineHost.SetMouse(float.Parse(a[0], CultureInfo.InvariantCulture), float.Parse(a[1], CultureInfo.InvariantCulture), a[2]);
                        return "";
                    }
                case "key": EngineHost.PressKey(Enum.Parse<KeyCode>(rest, true)); return "";
                case "show": return Show();
                default: return "unknown command: " + p[0] + "\n";
            }
        }
        catch (Exception e)
        {
            if (e is TargetInvocationException t) e = t.InnerException;
            return "error: " + e.GetType().Name + ": " + e.Message + "\n";
        }
    }

    // A player's tap or typing takes a frame: what it opened starts, what it destroyed goes.
    static bool TakesNoTap(Button b) => b != null && (!b.interactable || !b.enabled);

    static string Frame(string output) { EngineHost.Step(); return output; }

    static GameObject Find(string name) => EngineHost.AllObjects.FirstOrDefault(o => o && o.name == name && o.activeInHierarchy);

    // `tap NAME` clicks the object's button (the calls its scene wired to onClick); `tap NAME METHOD [ARG]`
    // sends METHOD to the object's own scripts, else its parents' (a window's button calls its window).
    // A button that is not interactable (or whose component is disabled) takes no tap.
    static string Tap(string name, string method, string arg)
    {
        var go = Find(name);
        if (go == null) return "no active object " + name + "\n";
        var button = go.GetComponent<Button>();
        if (TakesNoTap(button)) return name + " is not interactable\n";
        if (method == null && button != null) { button.onClick.Invoke(); return ""; }
        for (var t = go.transform; t != null; t = t.parent)
            foreach (var c in t.GetComponents<Component>())
            {
                for (var type = c.GetType(); type != null && type != typeof(Component); type = type.BaseType)
                {
                    var m = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == (arg == null ? 0 : 1));
                    var prop = arg == null ? null : type.GetProperty(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
                    if (m == null && prop != null && prop.CanWrite) m = prop.SetMethod;
                    if (m == null) continue;
                    var result = m.Invoke(c, arg == null ? null : new[] { Convert(arg, m.GetParameters()[0].ParameterType) });
                    if (result is IEnumerator e && c is MonoBehaviour mb) mb.StartCoroutine(e);
                    return "";
                }
            }
        return name + " has no " + method + "\n";
    }

    static object Convert(string arg, System.Type type) =>
        type.IsEnum ? Enum.Parse(type, arg, true) : System.Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);

    // As a player's typing: the field's text changes and its value-changed listeners hear of it.
    static string Type(string name, string text)
    {
        var field = Find(name)?.GetComponent<InputField>();
        if (field == null) return "no active input field " + name + "\n";
        field.text = text;
        return "";
    }

    public static string Show()
    {
        var s = new StringBuilder("scene: " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name + "\n");
        foreach (var o in EngineHost.AllObjects.Where(o => o && o.activeInHierarchy))
        {
            foreach (var t in o.GetComponents<Text>())
                if (!string.IsNullOrEmpty(t.text)) s.Append(o.name).Append(": ").Append(t.text).Append('\n');
            var field = o.GetComponent<InputField>();
            if (field != null) s.Append(o.name).Append(": [").Append(field.text).Append("]\n");
            if (TakesNoTap(o.GetComponent<Button>())) s.Append(o.name).Append(": (not interactable)\n");
        }
        foreach (var g in EngineHost.GuiDrawn) s.Append("gui: ").Append(g).Append('\n');
        return s.ToString();
    }
}
