// Stand-in for the AdColony video-ad plug-in: calls are logged (PluginLog); every configured zone
// has a video, and showing it starts and finishes it at once through the callbacks the game set.
using System.Collections.Generic;

public enum ADCVideoZoneType { None, Interstitial, V4VC }

public static class AdColony
{
    public delegate void AdAvailabilityChangeDelegate(bool available, string zoneId);
    public delegate void V4VCResultDelegate(bool success, string name, int amount);
    public delegate void VideoFinishedDelegate(bool adShown);
    public delegate void VideoStartedDelegate();

    public static AdAvailabilityChangeDelegate OnAdAvailabilityChange;
    public static V4VCResultDelegate OnV4VCResult;
    public static VideoFinishedDelegate OnVideoFinished;
    public static VideoStartedDelegate OnVideoStarted;

    static readonly List<string> zones = new List<string>();

    public static void Configure(string appVersion, string appId, params string[] zoneIds)
    {
        PluginLog.Add("AdColony", "Configure " + appId + " " + string.Join(",", zoneIds));
        foreach (string zone in zoneIds)
        {
            if (zones.Contains(zone))
                continue;
            zones.Add(zone);
            OnAdAvailabilityChange?.Invoke(true, zone);
        }
    }

    public static bool IsVideoAvailable(string zoneId) { return zones.Contains(zoneId); }

    public static bool ShowVideoAd(string zoneId)
    {
        PluginLog.Add("AdColony", "ShowVideoAd " + zoneId);
        if (!zones.Contains(zoneId))
            return false;
        OnVideoStarted?.Invoke();
        OnVideoFinished?.Invoke(true);
        return true;
    }
}
