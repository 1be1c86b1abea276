// Stand-in for the Google Analytics plug-in (Google.analytics and the IGALogger interface): events
// are only logged (PluginLog); nothing is sent.
public interface IGALogger
{
    void log(string data);
    void logStartRequest(string url);
    void logSuccessfulRequest(string url);
    void logFailedRequest(string url, string error);
}

public class Google
{
    public static readonly Google analytics = new Google();

    public void logEvent(string page, string category, string action, string label = null, int value = 0)
    {
        PluginLog.Add("GoogleAnalytics", "logEvent " + page + " " + category + " " + action + (label == null ? "" : " " + label + " " + value));
    }
}
