// Stand-in for Prime31's Etcetera plug-in (native alerts, review prompt, progress dialog) and its
// manager components: calls are only logged (PluginLog); no dialog is shown or answered.
using UnityEngine;

public static class EtceteraAndroid
{
    public static void showAlert(string title, string message, string positiveButton, string negativeButton = null)
    {
        PluginLog.Add("Etcetera", "showAlert " + title + ": " + message + " [" + positiveButton + (negativeButton == null ? "" : "|" + negativeButton) + "]");
    }

    public static void askForReview(int launchesUntilPrompt, int hoursUntilFirstPrompt, int hoursBetweenPrompts, string title, string message, bool isAmazonAppStore)
    {
        PluginLog.Add("Etcetera", "askForReview " + launchesUntilPrompt + " " + hoursUntilFirstPrompt + " " + hoursBetweenPrompts + " " + title + ": " + message);
    }

    public static void hideProgressDialog()
    {
        PluginLog.Add("Etcetera", "hideProgressDialog");
    }
}

namespace Prime31
{
    public class EtceteraManager : MonoBehaviour { }

    public class EtceteraAndroidManager : MonoBehaviour { }
}
