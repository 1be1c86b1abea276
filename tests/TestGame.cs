using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Puts the engine and the game's static state back to a fresh install before each test, and
/// starts the example's scenes the way the program does.
/// </summary>
public abstract class TestGame : IDisposable
{
    protected TestGame()
    {
        EngineHost.Reset();
        Input.HostReset();
        PlayerPrefs.HostPath = null;
        PlayerPrefs.DeleteAll();
        Screen.orientation = ScreenOrientation.Portrait;
        Score.Reset();
        Time.timeScale = 1;
        SetStatic(typeof(ThemeManager), "_instance", null);
        SetStatic(typeof(MainMenu), "newSession", true);
        SetStatic(typeof(GameCenter), "loginSuccess", false);
        SetStatic(typeof(Analytics), "isInitialized", false);
        Prime31.EtceteraAndroidManager.alertButtonClickedEvent = null;
        EtceteraAndroid.HostOpenAlert = null;
        Social.HostScores.Clear();
        TextManager.LoadLanguage("English");
        TextLang.setLanguage(null);
        TextureLang.setLanguage(null);
        AudioManager.Unmute();
    }

    public void Dispose()
    {
        EngineHost.Reset();
    }

    protected static void SetStatic(Type type, string field, object value)
    {
        type.GetField(field, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).SetValue(null, value);
    }

    /// <summary>
    /// Registers the example's scenes and loads Splash, as the program's start does.
    /// </summary>
    protected static void StartGame()
    {
        Program.Start();
    }

    protected static void Frames(int count)
    {
        EngineHost.Step(count);
    }

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands) Program.Run(command);
    }

    /// <summary>
    /// Runs frames until the named scene is loaded, at most the given count.
    /// </summary>
    protected static void FramesUntilScene(string scene, int most = 600)
    {
        for (int i = 0; i < most && Application.loadedLevelName != scene; i++) EngineHost.Step(1);
    }

    /// <summary>
    /// What the game wrote to the console while the commands ran.
    /// </summary>
    protected static string Logged(Action action)
    {
        var output = new System.IO.StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        try { action(); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    protected static string Logged(params string[] commands)
    {
        return Logged(() => Run(commands));
    }

    /// <summary>
    /// The screen point of the named object's collider, as "mouse X Y".
    /// </summary>
    protected static string MouseOn(string name)
    {
        Vector3 point = Camera.main.WorldToScreenPoint(GameObject.Find(name).collider.bounds.center);
        return "mouse " + point.x + " " + point.y;
    }

    protected static T Find<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectOfType(typeof(T)) as T;
    }

    /// <summary>
    /// The object at a path of names ("Rank 1/Points"), as Unity's GameObject.Find takes it.
    /// </summary>
    protected static GameObject At(string path)
    {
        string[] names = path.Split('/');
        Transform found = GameObject.Find(names[0]).transform;
        for (int i = 1; i < names.Length; i++)
            found = Enumerable.Range(0, found.childCount).Select(found.GetChild).First(c => c.name == names[i]);
        return found.gameObject;
    }

    protected static string TextOf(string path)
    {
        return At(path).GetComponentInChildren<TextMesh>().text;
    }
}
