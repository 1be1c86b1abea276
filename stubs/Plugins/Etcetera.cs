// Stand-in for Prime31's Etcetera plug-in (native alerts, review prompt, progress dialog) and its
// manager components: calls are logged (PluginLog); the open alert waits for the host's answer.
using System;
using UnityEngine;

public static class EtceteraAndroid
{
    /// <summary>The buttons of the alert shown and not yet answered, or null.</summary>
    public static string[] HostOpenAlert;

    public static void showAlert(string title, string message, string positiveButton, string negativeButton = null)
    {
        HostOpenAlert = negativeButton == null ? new[] { positiveButton } : new[] { positiveButton, negativeButton };
        PluginLog.Add("Etcetera", "showAlert " + title + ": " + message + " [" + string.Join("|", HostOpenAlert) + "]");
    }

    public static void askForReview(int launchesUntilPrompt, int hoursUntilFirstPrompt, int hoursBetweenPrompts, string title, string message, bool isAmazonAppStore)
    {
        PluginLog.Add("Etcetera", "askForReview " + launchesUntilPrompt + " " + hoursUntilFirstPrompt + " " + hoursBetweenPrompts + " " + title + ": " + message);
    }

    public static void showEmailComposer(string toAddress, string subject, string text, bool isHTML)
    {
        PluginLog.Add("Etcetera", "showEmailComposer " + toAddress + " " + subject + ": " + text);
    }

    /// <summary>
    /// The user presses the open alert's button with that text; false when there is no such button.
    /// </summary>
    public static bool HostAnswer(string button)
    {
        if (HostOpenAlert == null || Array.IndexOf(HostOpenAlert, button) < 0) return false;
        HostOpenAlert = null;
        PluginLog.Add("Etcetera", "alert answered " + button);
        if (Prime31.EtceteraAndroidManager.alertButtonClickedEvent != null)
            Prime31.EtceteraAndroidManager.alertButtonClickedEvent(button);
        return true;
    }

    public static void hideProgressDialog()
    {
        PluginLog.Add("Etcetera", "hideProgressDialog");
    }
}

namespace Prime31
{
    public class EtceteraManager : MonoBehaviour { }

    public class EtceteraAndroidManager : MonoBehaviour
    {
        public static Action<string> alertButtonClickedEvent;
    }
}
