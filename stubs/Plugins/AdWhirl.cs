// Stand-in for the AdWhirl banner plug-in (AdWhirlBinding): calls are only logged (PluginLog); no
// banner is shown.
using UnityEngine;

public static class AdWhirlBinding
{
    public static void init(string key) { PluginLog.Add("AdWhirl", "init " + key); }
    public static void createBanner(float x, float y) { PluginLog.Add("AdWhirl", "createBanner " + x + "," + y); }
    public static void rotateToOrientation(DeviceOrientation orientation) { PluginLog.Add("AdWhirl", "rotateToOrientation " + orientation); }
}
