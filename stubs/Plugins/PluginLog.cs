// Stand-in support shared by the plug-in stand-ins: every plug-in call is logged and kept here.
using System.Collections.Generic;
using UnityEngine;

public static class PluginLog
{
    /// <summary>Every plug-in call so far, e.g. "[Chartboost] showInterstitial Default", oldest first.</summary>
    public static readonly List<string> Calls = new List<string>();

    internal static void Add(string plugin, string call)
    {
        string line = "[" + plugin + "] " + call;
        Calls.Add(line);
        Debug.Log(line);
    }
}
