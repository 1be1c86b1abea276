using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The host's part, as Unity's player does it: takes the settings, registers the scenes, loads
/// Splash and runs frames and input from commands on standard input.
/// </summary>
public static class Program
{
    static readonly string[] scoreNames = { "Points", "DarkScore", "BlackDragon", "Reason", "Rank" };

    public static void Main()
    {
        PlayerPrefs.HostPath = Setting("GAME_PREFS") ?? "prefs.txt";
        Start();
        string line;
        while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
        {
            try { Run(line); }
            catch (Exception e) { Console.WriteLine("command failed: " + e.Message); }
        }
        PlayerPrefs.Save();
    }

    static string Setting(string name)
    {
        string value = Environment.GetEnvironmentVariable(name);
        return string.IsNullOrEmpty(value) ? null : value;
    }

    /// <summary>
    /// Applies the settings, registers the scenes in build order and loads the first one.
    /// </summary>
    public static void Start()
    {
        Microphone.HostWavPath = Setting("GAME_MIC_WAV");
        Social.HostUserName = Setting("GAME_USER");
        if (Setting("GAME_LANGUAGE") != null)
            EngineHost.SystemLanguage = (SystemLanguage)Enum.Parse(typeof(SystemLanguage), Setting("GAME_LANGUAGE"), true);
        if (Setting("GAME_SERVER_PORT") != null)
            StartServer(int.Parse(Setting("GAME_SERVER_PORT")));
        Scenes.Register();
        EngineHost.LoadNow("Splash");
    }

    /// <summary>
    /// The server stand-in on this machine, serving example/server; the game's gift data address
    /// (the "ServerURL" preference) points at it.
    /// </summary>
    static void StartServer(int port)
    {
        string folder = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "server");
        StandInServer.Start(port, Scenes.ConfigPassword, "YOUR_VERIFICATION_SALT",
            System.IO.Path.Combine(folder, "config.txt"), System.IO.Path.Combine(folder, "files"));
        Rank.SetServerURL(Scenes.ServerAddress + "gift.txt");
    }

    /// <summary>
    /// Runs one command line (see README).
    /// </summary>
    public static void Run(string line)
    {
        string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        string rest = words.Length > 1 ? words[1] : string.Empty;
        string[] args = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        switch (words[0])
        {
            case "frames": EngineHost.Step(int.Parse(args[0])); break;
            case "mouse": Input.HostSetMouse(float.Parse(args[0]), float.Parse(args[1])); break;
            case "down": Input.HostSetButton(0, true); break;
            case "up": Input.HostSetButton(0, false); break;
            case "tap":
                if (args.Length == 2 && float.TryParse(args[0], out float x)) Tap(x, float.Parse(args[1]));
                else TapObject(rest);
                break;
            case "key":
                var key = (KeyCode)Enum.Parse(typeof(KeyCode), args[0], true);
                Input.HostSetKey(key, true);
                EngineHost.Step(args.Length > 1 ? int.Parse(args[1]) : 1);
                Input.HostSetKey(key, false);
                break;
            case "type": TouchScreenKeyboard.HostType(rest); break;
            case "answer":
                if (!EtceteraAndroid.HostAnswer(rest)) Console.WriteLine("no open alert with a button " + rest);
                break;
            case "offline": EngineHost.Offline = true; break;
            case "online": EngineHost.Offline = false; break;
            case "pause": EngineHost.SendToAll("OnApplicationPause", true); break;
            case "resume": EngineHost.SendToAll("OnApplicationPause", false); break;
            case "load": EngineHost.LoadNow(rest); break;
            case "show": Console.Write(Show()); break;
            case "quit": Application.Quit(); break;
            default: Console.WriteLine("unknown command: " + words[0]); break;
        }
    }

    /// <summary>
    /// Mouse to the point, the button down for a frame, then up for a frame.
    /// </summary>
    public static void Tap(float x, float y)
    {
        Input.HostSetMouse(x, y);
        Input.HostSetButton(0, true);
        EngineHost.Step(1);
        Input.HostSetButton(0, false);
        EngineHost.Step(1);
    }

    /// <summary>
    /// Taps the screen point of the collider of the active object with that name.
    /// </summary>
    public static void TapObject(string name)
    {
        GameObject target = GameObject.Find(name);
        if (target == null || target.collider == null)
        {
            Console.WriteLine("nothing to tap named " + name);
            return;
        }
        Vector3 point = Camera.main.WorldToScreenPoint(target.collider.bounds.center);
        Tap(point.x, point.y);
    }

    static string PathOf(Transform transform)
    {
        return transform.parent == null ? transform.name : PathOf(transform.parent) + "/" + transform.name;
    }

    /// <summary>
    /// A prop that the Controller spawned and that is not parked (its Prop off), or a projectile
    /// above the river and ahead of the camera.
    /// </summary>
    static bool InSight(GameObject o)
    {
        var prop = o.GetComponent<Prop>();
        if (prop != null)
            return prop.enabled && o.transform.parent != null && o.transform.parent.name == "Props";
        bool projectile = o.GetComponent<ArrowProjectile>() != null || o.GetComponent<SpikeBallProjectile>() != null
            || o.GetComponent<RockProjectile>() != null;
        return projectile && o.transform.position.y > -0.5f && o.transform.position.z > Camera.main.transform.position.z;
    }

    /// <summary>
    /// What the screen would show: the scene, the Score counters, the dragon's place, life and
    /// theme, where each prop and projectile is, the active texts and the GUI.
    /// </summary>
    public static string Show()
    {
        var text = new System.Text.StringBuilder();
        text.AppendLine("scene: " + Application.loadedLevelName + " (time " + Time.time.ToString("0.00") + ")");
        text.AppendLine("score: " + string.Join(" ", scoreNames.Select(n => n + "=" + Score.Get(n)))
            + " time=" + Score.GetTime().ToString("0.0"));
        var active = EngineHost.SceneObjects().Where(o => o.activeInHierarchy).ToList();
        text.AppendLine("objects: " + string.Join(", ", active.Where(o => o.transform.parent == null)
            .GroupBy(o => o.name).Select(g => g.Count() > 1 ? g.Key + " x" + g.Count() : g.Key)));
        var dragon = UnityEngine.Object.FindObjectOfType(typeof(Dragon)) as Dragon;
        var meter = UnityEngine.Object.FindObjectOfType(typeof(LifeMeter)) as LifeMeter;
        if (dragon != null && meter != null)
            text.AppendLine("dragon: x " + dragon.transform.position.x.ToString("0.00")
                + " life " + (meter.transform.localScale.y * 100).ToString("0") + "% theme " + ThemeManager.getCurrentTheme());
        text.AppendLine("props (x,z): " + string.Join(", ", active.Where(InSight)
            .Select(o => o.name.Replace("(Clone)", "") + " " + o.transform.position.x.ToString("0.00") + "," + o.transform.position.z.ToString("0.0"))));
        foreach (var o in active)
        {
            var mesh = o.GetComponent<TextMesh>();
            if (mesh != null && !string.IsNullOrEmpty(mesh.text))
                text.AppendLine("text " + PathOf(o.transform) + ": " + mesh.text.Replace("\n", "|"));
        }
        foreach (string drawn in GUI.HostDrawn)
            text.AppendLine("gui " + drawn.Replace("\0", "").Replace("\n", "|"));
        return text.ToString();
    }
}
