using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

/// <summary>
/// Does the engine's part: starts the game at its Loading scene, loads the scenes it asks for and
/// feeds the player's input, typed one command a line.
/// </summary>
public static class Program
{
    public const string Commands = "wait SECONDS | click NAME | touch NAME | swipe DX DY SECONDS | key escape | gui LABEL | offline | online | show | quit";

    /// <summary>"--seed N" makes the game's random draws repeat from run to run, "--screen W H DPI"
    /// sets the device's screen, "--scene NAME" starts at that scene instead of Loading.</summary>
    public static int Main(string[] args)
    {
        string scene = null;
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--seed") UnityEngine.Random.seed = int.Parse(args[++i]);
            else if (args[i] == "--scene") scene = args[++i];
            else if (args[i] == "--screen")
            {
                EngineHost.SetScreen(int.Parse(args[i + 1]), int.Parse(args[i + 2]), Number(args[i + 3]));
                i += 3;
            }
        }
        Start(scene);
        Console.WriteLine("commands: " + Commands);
        string line;
        while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
        {
            if (line.Trim() == "quit") break;
            Console.WriteLine(Execute(line));
        }
        PlayerPrefs.Save();
        return 0;
    }

    private static bool registered;

    /// <summary>Registers the scenes once and loads the first, or the one named.</summary>
    public static void Start(string scene = null)
    {
        if (!registered) Scenes.Register();
        registered = true;
        EngineHost.Boot(scene);
    }

    /// <summary>Runs one command and returns the answer.</summary>
    public static string Execute(string line)
    {
        string[] w = line.Trim().Split(' ', 2);
        string arg = w.Length > 1 ? w[1].Trim() : "";
        switch (w[0])
        {
            case "wait":
                EngineHost.Run(Number(arg));
                return "waited " + arg + " s";
            case "click":
                bool clicked = EngineHost.Click(arg);
                EngineHost.Frame();
                return clicked ? "clicked " + arg : "nothing to click named " + arg;
            case "touch":
                GameObject target = EngineHost.Find(arg);
                Vector3? p = target == null ? null : ScreenPoint(target);
                if (p == null) return "nothing on screen named " + arg;
                Touch(p.Value, TouchPhase.Began);
                Touch(p.Value, TouchPhase.Ended);
                Input.touches = new Touch[0];
                return "touched " + arg;
            case "swipe":
                string[] s = arg.Split(' ');
                if (s.Length != 3) return "swipe DX DY SECONDS";
                return Swipe(Number(s[0]), Number(s[1]), Number(s[2]));
            case "key":
                if (arg != "escape") return "only: key escape";
                EngineHost.PressKey(KeyCode.Escape);
                EngineHost.Frame();
                return "pressed escape";
            case "gui":
                EngineHost.ClickGui(arg);
                EngineHost.Frame();
                return "clicked the GUI button " + arg;
            case "offline":
            case "online":
                EngineHost.SetOnline(w[0] == "online");
                return "device " + w[0];
            case "show":
                return Show();
            default:
                return "commands: " + Commands;
        }
    }

    private static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    private static void Touch(Vector3 at, TouchPhase phase)
    {
        Input.mousePosition = at;
        Input.touches = new[] { new Touch { fingerId = 0, position = at, phase = phase } };
        EngineHost.Frame();
    }

    /// <summary>A swipe on the game screen from the lower middle, by DX and DY pixels.</summary>
    private static string Swipe(float dx, float dy, float seconds)
    {
        var start = new Vector3(Screen.width / 2f, Screen.height * 0.28f, 0);
        if (EngineHost.Find("SwipePlane") == null) return "no game screen to swipe";
        Touch(start, TouchPhase.Began);
        int frames = Math.Max(1, (int)Math.Round(seconds / EngineHost.FrameStep));
        for (int i = 1; i < frames; i++) Touch(start + new Vector3(dx, dy, 0) * ((float)i / frames), TouchPhase.Moved);
        Touch(start + new Vector3(dx, dy, 0), TouchPhase.Ended);
        Input.touches = new Touch[0];
        return "swiped " + dx + " " + dy + " in " + seconds + " s";
    }

    /// <summary>Where an object is on the screen, through the camera that sees it.</summary>
    private static Vector3? ScreenPoint(GameObject g)
    {
        foreach (Camera c in (Camera[])UnityEngine.Object.FindSceneObjectsOfType(typeof(Camera)))
            if (Visible(c, g.transform.position)) return c.WorldToScreenPoint(g.transform.position);
        return null;
    }

    private static bool Visible(Camera c, Vector3 world)
    {
        if (!c.enabled) return false;
        Vector3 s = c.WorldToScreenPoint(world);
        return s.z > c.nearClipPlane && s.z < c.farClipPlane && s.x >= 0 && s.x <= Screen.width && s.y >= 0 && s.y <= Screen.height;
    }

    private static bool OnScreen(GameObject g)
    {
        Renderer r = g.renderer;
        return r != null && r.enabled && r.material.color.a >= 0.01f && ScreenPoint(g) != null;
    }

    /// <summary>The scene, every text on screen with its object's name (a button's label under the
    /// button's name), the pictures on screen, and the money.</summary>
    public static string Show()
    {
        var sb = new StringBuilder();
        sb.AppendLine("scene " + Application.loadedLevelName);
        foreach (GameObject g in EngineHost.Objects())
        {
            if (!g.activeInHierarchy || !OnScreen(g)) continue;
            TextMesh t = g.GetComponent<TextMesh>();
            string name = g.name.EndsWith("Label") && g.transform.parent != null ? g.transform.parent.name : g.name;
            Material m = g.renderer.material;
            if (t != null && t.text != "") sb.AppendLine("  " + name + ": " + t.text + (m.color.r == 1 && m.color.g == 1 && m.color.b == 1 ? "" : " " + m.color));
            else if (t == null && m.mainTexture != null) sb.AppendLine("  " + name + ": [" + m.mainTexture.name + "]");
        }
        sb.Append("money " + Global.player.moneys);
        return sb.ToString();
    }
}
