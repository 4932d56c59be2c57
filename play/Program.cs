// The console start: loads MenuScene, then reads the player's commands (design.md, "The start") from standard
// input or from the file named by the first argument, one a line, and runs the frames each one needs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>A command the host cannot run (unknown object, method or bad argument); printed as `error: ...`.</summary>
public class CommandException : Exception
{
    public CommandException(string message) : base(message) { }
}

public static class Program
{
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    public static void Main(string[] args)
    {
        Scenes.Register();
        SceneManager.Switch("MenuScene");
        TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
        string line;
        while (!Engine.quitRequested && (line = input.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith('#')) continue;
            Console.WriteLine("> " + line);
            if (!Execute(line)) break;
        }
    }

    /// <summary>Runs one command; false when it is `quit`. Errors are printed and the game goes on.</summary>
    public static bool Execute(string line)
    {
        string[] w = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return true;
        try
        {
            switch (w[0].ToLowerInvariant())
            {
                case "quit": return false;
                case "wait": Need(w, 2); Engine.Run(Number(w[1])); break;
                case "press":
                    Need(w, 2);
                    if (w[1].ToLowerInvariant() == "any") Input.anyKeyPressed = true;
                    else if (Enum.TryParse(w[1], true, out KeyCode key) && Enum.IsDefined(typeof(KeyCode), key)) Input.keys.Add(key);
                    else throw new CommandException("unknown key " + w[1]);
                    Engine.Frame(); break;
                case "click": Need(w, 3); Click(Find(w[1]), w[2], w.Length > 3 ? string.Join(" ", w.Skip(3)) : null); Engine.Frame(); break;
                case "open": Need(w, 2); Find(w[1]).SetActive(true); Engine.Frame(); break;
                case "close": Need(w, 2); Find(w[1]).SetActive(false); Engine.Frame(); break;
                case "tap": Need(w, 2); Tap(Find(w[1])); Engine.Frame(); break;
                case "drag": Need(w, 3); Drag(Find(w[1]), Find(w[2])); Engine.Frame(); break;
                case "pan": Need(w, 4); Pan(Find(w[1]), Number(w[2]), Number(w[3])); break;
                case "scroll": Need(w, 2); Input.scrollWheel = Number(w[1]); Engine.Frame(); break;
                case "pause":
                    foreach (bool paused in new[] { true, false })
                        foreach (GameObject go in All().Where(o => o.activeInHierarchy).ToList()) Engine.Message(go, "OnApplicationPause", paused);
                    Engine.Frame(); break;
                case "show": Console.Write(Show(w.Length > 1 ? Find(w[1]) : null)); break;
                default: throw new CommandException("unknown command " + w[0]);
            }
        }
        catch (CommandException e) { Console.WriteLine("error: " + e.Message); }
        catch (Exception e) { Engine.Report(e); }
        return true;
    }

    static void Need(string[] w, int count)
    {
        if (w.Length < count) throw new CommandException(w[0] + " needs " + (count - 1) + " argument" + (count > 2 ? "s" : ""));
    }

    static float Number(string s)
    {
        if (!float.TryParse(s, NumberStyles.Float, Inv, out float f)) throw new CommandException("not a number: " + s);
        return f;
    }

    // ---- objects ----

    /// <summary>Children in order, without GetChild's creating past the end.</summary>
    public static IEnumerable<GameObject> Children(GameObject go)
    {
        foreach (Transform c in go.transform) yield return c.gameObject;
    }

    /// <summary>Every object of the scene, active or not, roots first, depth first.</summary>
    public static IEnumerable<GameObject> All()
    {
        var stack = new Stack<GameObject>(Enumerable.Reverse(Engine.Roots));
        while (stack.Count > 0)
        {
            GameObject go = stack.Pop();
            yield return go;
            foreach (GameObject c in Children(go).Reverse()) stack.Push(c);
        }
    }

    /// <summary>An object by its path from a scene root (`Canvas/PopupManager/Bag`) or by a name unique in the
    /// scene (also as a path's first part); `Name#2` is the second of siblings that share a name. Throws
    /// CommandException when unknown or ambiguous.</summary>
    public static GameObject Find(string name)
    {
        string[] parts = name.Split('/');
        List<GameObject> found = Named(Engine.Roots, parts[0]).ToList();
        if (found.Count == 0) found = All().GroupBy(o => o.transform.parent).SelectMany(g => Named(g, parts[0])).ToList();
        foreach (string part in parts.Skip(1))
            found = found.SelectMany(f => Named(Children(f), part)).ToList();
        if (found.Count == 0) throw new CommandException("no object " + name);
        if (found.Count > 1) throw new CommandException("ambiguous name " + name + " (" + found.Count + " objects): give its path");
        return found[0];
    }

    /// <summary>The siblings of that name, or with `#n` the n-th of them.</summary>
    static IEnumerable<GameObject> Named(IEnumerable<GameObject> siblings, string part)
    {
        int hash = part.LastIndexOf('#');
        if (hash < 0 || !int.TryParse(part.Substring(hash + 1), out int n)) return siblings.Where(o => o.name == part);
        return siblings.Where(o => o.name == part.Substring(0, hash)).Skip(n - 1).Take(1);
    }

    static IEnumerable<T> Handlers<T>(GameObject go)
    {
        return go.GetComponents<Component>().Where(c => c is Behaviour b ? b.isActiveAndEnabled : go.activeInHierarchy).OfType<T>();
    }

    // ---- commands ----

    /// <summary>A Button's onClick: the first component with a public method of that name taking the argument.</summary>
    public static void Click(GameObject go, string method, string arg)
    {
        int count = arg == null ? 0 : 1;
        foreach (Component c in go.GetComponents<Component>())
            foreach (MethodInfo m in c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public))
            {
                if (m.Name != method || m.GetParameters().Length != count) continue;
                object[] args = count == 0 ? new object[0] : new[] { ToType(arg, m.GetParameters()[0].ParameterType) };
                try { m.Invoke(c, args); }
                catch (TargetInvocationException e) { Engine.Report(e.InnerException); }
                return;
            }
        throw new CommandException("no public method " + method + " taking " + count + " argument" + (count == 1 ? "" : "s") + " on " + go.name);
    }

    static object ToType(string s, Type type)
    {
        if (type == typeof(string)) return s;
        if (type.IsEnum && Enum.TryParse(type, s, true, out object e)) return e;
        if (type == typeof(bool) && bool.TryParse(s, out bool b)) return b;
        try { if (!type.IsEnum && type != typeof(bool)) return Convert.ChangeType(s, type, Inv); }
        catch (Exception) { }
        throw new CommandException("bad argument " + s + " for " + type.Name);
    }

    /// <summary>A touch: the pointer enters, clicks and leaves on the object's enabled click handlers, else OnMouseDown and OnMouseUp.</summary>
    public static void Tap(GameObject go)
    {
        List<IPointerClickHandler> handlers = Handlers<IPointerClickHandler>(go).ToList();
        Vector3 p = go.transform.position;
        Each<IPointerEnterHandler>(go, h => h.OnPointerEnter(Pointer()));
        foreach (IPointerClickHandler h in handlers)
            Guard(() => h.OnPointerClick(new PointerEventData { position = new Vector2(p.x, p.y) }));
        Each<IPointerExitHandler>(go, h => h.OnPointerExit(Pointer()));
        if (handlers.Count > 0) return;
        Engine.Message(go, "OnMouseDown");
        Engine.Message(go, "OnMouseUp");
    }

    /// <summary>The pointer events of a drag from one object onto another.</summary>
    public static void Drag(GameObject from, GameObject to)
    {
        Each<IPointerEnterHandler>(from, h => h.OnPointerEnter(Pointer()));
        Each<IDragHandler>(from, h => h.OnDrag(Pointer()));
        Each<IPointerExitHandler>(from, h => h.OnPointerExit(Pointer()));
        Each<IPointerEnterHandler>(to, h => h.OnPointerEnter(Pointer()));
        Each<IEndDragHandler>(from, h => h.OnEndDrag(Pointer()));
        Each<IPointerExitHandler>(to, h => h.OnPointerExit(Pointer()));
    }

    static PointerEventData Pointer() { return new PointerEventData { position = new Vector2(0, 0) }; }

    static void Each<T>(GameObject go, Action<T> call)
    {
        foreach (T h in Handlers<T>(go).ToList()) Guard(() => call(h));
    }

    /// <summary>A game exception is printed, as Unity's console does, and the program goes on.</summary>
    static void Guard(Action call)
    {
        try { call(); } catch (Exception e) { Engine.Report(e); }
    }

    /// <summary>A mouse drag on a world object by (dx, dy) screen pixels.</summary>
    public static void Pan(GameObject go, float dx, float dy)
    {
        Input.mousePosition = new Vector3(960, 540, 0);
        Engine.Message(go, "OnMouseDown");
        Engine.Frame();
        Input.mousePosition = Input.mousePosition + new Vector3(dx, dy, 0);
        Engine.Message(go, "OnMouseDrag");
        Engine.Frame();
        Engine.Message(go, "OnMouseUp");
    }

    /// <summary>The active tree under the object (or under every active root): names (`Name#1`, `Name#2` for
    /// siblings that share one), texts, sprites and their alpha below 1, sliders, cameras.</summary>
    public static string Show(GameObject go)
    {
        var sb = new StringBuilder();
        if (go == null) foreach (GameObject root in Engine.Roots) ShowTree(root, 0, sb);
        else if (!go.activeInHierarchy) sb.Append(go.name).Append(" (inactive)\n");
        else ShowTree(go, 0, sb);
        return sb.ToString();
    }

    static void ShowTree(GameObject go, int depth, StringBuilder sb)
    {
        if (!go.activeSelf) return;
        IEnumerable<GameObject> siblings = go.transform.parent == null ? Engine.Roots : Children(go.transform.parent.gameObject);
        List<GameObject> same = siblings.Where(o => o.name == go.name).ToList();
        sb.Append(' ', depth * 2).Append(go.name).Append(same.Count > 1 ? "#" + (same.IndexOf(go) + 1) : "");
        foreach (Component c in go.GetComponents<Component>())
        {
            if (c is Text t && !string.IsNullOrEmpty(t.text)) sb.Append(" \"").Append(t.text.Replace("\n", "\\n")).Append('"');
            else if (c is TextMesh m && !string.IsNullOrEmpty(m.text)) sb.Append(" \"").Append(m.text.Replace("\n", "\\n")).Append('"');
            else if (c is Image i)
            {
                if (i.sprite != null) sb.Append(" [").Append(i.sprite.name).Append(']');
                if (i.color.a < 1) sb.Append(" alpha ").Append(i.color.a.ToString("0.##", Inv));
            }
            else if (c is Camera cam)
                sb.Append(" (").Append(cam.transform.position.x.ToString("0.##", Inv)).Append(", ").Append(cam.transform.position.y.ToString("0.##", Inv))
                  .Append(") size ").Append(cam.orthographicSize.ToString("0.##", Inv));
            else if (c is Slider s) sb.Append(' ').Append(s.value.ToString("0.##", Inv)).Append('/').Append(s.maxValue.ToString("0.##", Inv));
        }
        sb.Append('\n');
        foreach (GameObject c in Children(go)) ShowTree(c, depth + 1, sb);
    }
}
