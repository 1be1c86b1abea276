// Stand-in for the Flurry analytics plug-in (FlurryAndroid): calls are only logged (PluginLog).
using System.Collections.Generic;
using System.Linq;

public static class FlurryAndroid
{
    /// <summary>
    /// Only the key is logged; both flags are ignored and no session opens.
    /// </summary>
    public static void onStartSession(string apiKey, bool initializeInAppPurchaseTracking, bool enableTestAds)
    {
        PluginLog.Add("Flurry", "onStartSession " + apiKey);
    }

    public static void logEvent(string eventName, bool isTimed)
    {
        PluginLog.Add("Flurry", "logEvent " + eventName + (isTimed ? " timed" : ""));
    }

    public static void logEvent(string eventName, Dictionary<string, string> parameters, bool isTimed)
    {
        string text = parameters == null ? "" : string.Join(",", parameters.Select(p => p.Key + "=" + p.Value));
        PluginLog.Add("Flurry", "logEvent " + eventName + " {" + text + "}" + (isTimed ? " timed" : ""));
    }

    public static void endTimedEvent(string eventName)
    {
        PluginLog.Add("Flurry", "endTimedEvent " + eventName);
    }
}
