// Stand-in for the ChartBoost ad plug-ins (Prime31's ChartboostAndroid and managers, and the
// older ChartBoostBinding): calls are only logged (PluginLog); no ad is shown.
using UnityEngine;

public static class ChartBoostBinding
{
    public static void init(string appId, string appSignature) { PluginLog.Add("Chartboost", "init " + appId); }
    public static void cacheInterstitial() { PluginLog.Add("Chartboost", "cacheInterstitial"); }
    public static void showInterstitial() { PluginLog.Add("Chartboost", "showInterstitial"); }
    public static void cacheMoreApps() { PluginLog.Add("Chartboost", "cacheMoreApps"); }
    public static void showMoreApps() { PluginLog.Add("Chartboost", "showMoreApps"); }
}

namespace Prime31
{
    public static class ChartboostAndroid
    {
        /// <summary>
        /// Only appId reaches the log; appSignature and shouldRequestInterstitialsInFirstSession
        /// are ignored, and no SDK session starts.
        /// </summary>
        public static void init(string appId, string appSignature, bool shouldRequestInterstitialsInFirstSession)
        {
            PluginLog.Add("Chartboost", "init " + appId);
        }

        public static void cacheInterstitial(string location) { PluginLog.Add("Chartboost", "cacheInterstitial " + location); }
        public static void showInterstitial(string location) { PluginLog.Add("Chartboost", "showInterstitial " + location); }
        public static void cacheMoreApps(string location) { PluginLog.Add("Chartboost", "cacheMoreApps " + location); }
        public static void showMoreApps(string location) { PluginLog.Add("Chartboost", "showMoreApps " + location); }
    }

    public class Chartboost : MonoBehaviour { }

    public class ChartboostAndroidManager : MonoBehaviour { }
}
