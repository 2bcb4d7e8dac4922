// Stand-in for the Unity player (the host's part, and no more): it holds the scene table, builds the
// first scene, runs frames about 60 a second and plays the commands typed on standard input:
//   show | click PATH | set PATH VALUE | wait SECONDS | drag PATH TO_PATH | draw PATH PATH ... |
//   send OBJECT METHOD TEXT | quit
// PATH is an object's path from its scene root, as show prints it.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Player
{
    static readonly BlockingCollection<string> input = new BlockingCollection<string>();

    /// <summary>Starts at the first scene of the table, or at the scene named (the editor's web build starts at its own).</summary>
    static int Main(string[] args)
    {
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        SceneTable.Install();
        InstallBundles();
        if (args.Length > 0) SceneManager.LoadScene(args[0]);
        else SceneManager.LoadScene(0);
        new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null) input.Add(line);
            input.CompleteAdding();
        }) { IsBackground = true }.Start();
        Settle(1f);
        while (!Application.quitRequested)
        {
            if (input.TryTake(out var line, 16))
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                Console.WriteLine("> " + line);
                if (line == "quit") break;
                try { Run(line); }
                catch (Exception e) { Console.WriteLine("error: " + e.Message); }
                Settle(1f);
            }
            else if (input.IsCompleted) break;
            else Engine.Frame();
        }
        return 0;
    }

    /// <summary>The planner's module bundles, which its resource patch (not in the tree) downloads into the data folder,
    /// put there from Resources/StageAsset beside the build where they are missing.</summary>
    public static void InstallBundles()
    {
        string from = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", "StageAsset");
        if (!System.IO.Directory.Exists(from)) return;
        foreach (var file in System.IO.Directory.GetFiles(from, "*", System.IO.SearchOption.AllDirectories))
        {
            string to = System.IO.Path.Combine(Application.persistentDataPath, "StageAsset", System.IO.Path.GetRelativePath(from, file));
            if (System.IO.File.Exists(to)) continue;
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(to));
            System.IO.File.Copy(file, to);
        }
    }

    /// <summary>Runs frames until the screen settles: web requests answered, a second at most.</summary>
    public static void Settle(float max)
    {
        var start = DateTime.UtcNow;
        var quietSince = DateTime.UtcNow;
        while ((DateTime.UtcNow - start).TotalSeconds < max)
        {
            Engine.Frame();
            Thread.Sleep(16);
            if (Engine.PendingRequests > 0) quietSince = DateTime.UtcNow;
            else if ((DateTime.UtcNow - start).TotalSeconds > 0.25 && (DateTime.UtcNow - quietSince).TotalSeconds > 0.15) break;
        }
    }

    public static void Run(string line)
    {
        var words = line.Split(' ', 2);
        string rest = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "show": Show(); break;
            case "click": Click(Find(rest)); break;
            case "set": { var p = rest.Split(' ', 2); Set(Find(p[0]), p.Length > 1 ? p[1] : ""); break; }
            case "wait": Engine.Run(float.Parse(rest, CultureInfo.InvariantCulture)); break;
            case "drag": { var p = rest.Split(' '); Drag(Find(p[0]), Find(p[1])); break; }
            case "draw": Draw(rest.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(Find).ToArray()); break;
            case "send": { var p = rest.Split(' ', 3); (GameObject.Find(p[0]) ?? throw new ArgumentException("no object " + p[0])).SendMessage(p[1], p.Length > 2 ? p[2] : ""); break; }
            default: Console.WriteLine("commands: show, click PATH, set PATH VALUE, wait SECONDS, drag PATH TO_PATH, draw PATH PATH..., send OBJECT METHOD TEXT, quit"); break;
        }
    }

    static GameObject Find(string path) => Engine.FindPath(path) ?? throw new ArgumentException("no object " + path);

    static string PathOf(Transform t) => t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;

    static void Show()
    {
        Console.WriteLine("[" + SceneManager.GetActiveScene().name + "]");
        foreach (var root in Engine.RootObjects)
            if (root.activeSelf && root.hideFlags == HideFlags.None) Show(root.transform);
    }

    static void Show(Transform t)
    {
        var go = t.gameObject;
        string value = null;
        if (go.GetComponent<InputField>() is InputField f && f.enabled) value = "input \"" + f.text + "\"";
        else if (go.GetComponent<Toggle>() is Toggle tg && tg.enabled) value = "toggle " + (tg.isOn ? "on" : "off");
        else if (go.GetComponent<Slider>() is Slider s && s.enabled) value = "slider " + s.value.ToString("0.##", CultureInfo.InvariantCulture);
        else if (go.GetComponent<Dropdown>() is Dropdown d && d.enabled) value = "dropdown " + d.value + (d.options.Count > d.value ? " \"" + d.options[d.value].text + "\"" : "");
        else if (go.GetComponent<Button>() is Button b && b.enabled) value = b.interactable ? "button" : "button (disabled)";
        else if (go.GetComponent<Text>() is Text tx && tx.enabled) value = "\"" + tx.text.Replace("\n", "\\n") + "\"";
        Console.WriteLine(value == null ? PathOf(t) : PathOf(t) + ": " + value);
        foreach (Transform c in t) if (c.gameObject.activeSelf) Show(c);
    }

    static PointerEventData Pointer(Vector2 position) =>
        new PointerEventData(EventSystem.current) { position = position, pressPosition = position, pressEventCamera = Camera.main, enterEventCamera = Camera.main };

    /// <summary>The object's place on the screen: through the main camera, else its world position.</summary>
    static Vector2 ScreenPoint(GameObject go) => Camera.main != null ? (Vector2)Camera.main.WorldToScreenPoint(go.transform.position) : (Vector2)go.transform.position;

    static void Click(GameObject go)
    {
        if (!go.activeInHierarchy) throw new ArgumentException(PathOf(go.transform) + " is not shown");
        var data = Pointer(ScreenPoint(go));
        Input.mousePosition = data.position;
        ExecuteEvents.ExecuteHierarchy(go, data, ExecuteEvents.pointerDownHandler);
        ExecuteEvents.ExecuteHierarchy(go, data, ExecuteEvents.pointerUpHandler);
        if (ExecuteEvents.ExecuteHierarchy(go, data, ExecuteEvents.pointerClickHandler) == null)
            Console.WriteLine("nothing to click at " + PathOf(go.transform));
    }

    static void Set(GameObject go, string value)
    {
        if (go.GetComponent<InputField>() is InputField f) f.Type(value);
        else if (go.GetComponent<Toggle>() is Toggle t) t.isOn = value == "on" || value == "true";
        else if (go.GetComponent<Slider>() is Slider s) s.value = float.Parse(value, CultureInfo.InvariantCulture);
        else if (go.GetComponent<Dropdown>() is Dropdown d)
            d.value = int.TryParse(value, out var i) ? i : d.options.FindIndex(o => o.text == value);
        else throw new ArgumentException(PathOf(go.transform) + " has nothing to set");
    }

    /// <summary>A drag from one object onto another: the pointer events, the IMGUI events that OnGUI
    /// reads and the mouse position, over a few frames.</summary>
    static void Drag(GameObject from, GameObject to)
    {
        Vector2 a = ScreenPoint(from), b = ScreenPoint(to);
        var data = Pointer(a);
        data.pointerPress = data.pointerDrag = from;
        Mouse(a, EventType.MouseDown, true, false);
        ExecuteEvents.ExecuteHierarchy(from, data, ExecuteEvents.pointerDownHandler);
        ExecuteEvents.ExecuteHierarchy(from, data, ExecuteEvents.beginDragHandler);
        data.dragging = true;
        const int steps = 8;
        for (int i = 1; i <= steps; i++)
        {
            var p = Vector2.Lerp(a, b, i / (float)steps);
            data.delta = p - data.position;
            data.position = p;
            Mouse(p, EventType.MouseDrag, true, false);
            ExecuteEvents.ExecuteHierarchy(from, data, ExecuteEvents.dragHandler);
        }
        ExecuteEvents.ExecuteHierarchy(to, data, ExecuteEvents.pointerEnterHandler);
        ExecuteEvents.ExecuteHierarchy(to, data, ExecuteEvents.dropHandler);
        ExecuteEvents.ExecuteHierarchy(from, data, ExecuteEvents.endDragHandler);
        ExecuteEvents.ExecuteHierarchy(from, data, ExecuteEvents.pointerUpHandler);
        Mouse(b, EventType.MouseUp, false, true);
        ExecuteEvents.ExecuteHierarchy(to, data, ExecuteEvents.pointerExitHandler);
    }

    /// <summary>A stroke through the objects' positions with the left button held, a frame a step.</summary>
    static void Draw(GameObject[] points)
    {
        var at = points.Select(ScreenPoint).ToArray();
        Mouse(at[0], EventType.MouseDown, true, false);
        for (int i = 1; i < at.Length; i++)
            for (int s = 1; s <= 4; s++) Mouse(Vector2.Lerp(at[i - 1], at[i], s / 4f), EventType.MouseDrag, true, false);
        Mouse(at[at.Length - 1], EventType.MouseUp, false, true);
    }

    /// <summary>One frame of mouse input: the position and button state that Input reports, and the
    /// IMGUI event that each active OnGUI is called with.</summary>
    static void Mouse(Vector2 position, EventType type, bool held, bool up)
    {
        Input.mousePosition = position;
        Input.mouseButtons[0] = held;
        Input.mouseDown[0] = type == EventType.MouseDown;
        Input.mouseUp[0] = up;
        Event.current = new Event { type = type, mousePosition = position };
        foreach (var mb in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
            mb.GetType().GetMethod("OnGUI", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(mb, null);
        Engine.Frame();
        Thread.Sleep(16);
        Input.mouseDown[0] = Input.mouseUp[0] = false;
        Event.current = new Event { type = EventType.Layout };
    }
}
