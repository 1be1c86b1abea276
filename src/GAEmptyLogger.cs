/// <summary>
/// You can use this class if you don't want to log anything. Just use GALogger.SetLogger(new GAEmptyLogger());
/// </summary>
public class GAEmptyLogger : IGALogger
{
	/// <summary>
	/// Does nothing, blank method
	/// </summary>
	public void log (string data)
	{
	}

	/// <summary>
	/// Does nothing, blank method
	/// </summary>
	public void logStartRequest (string url)
	{
	}

	/// <summary>
	/// Does nothing, blank method
	/// </summary>
	public void logSuccessfulRequest (string url)
	{
	}

	/// <summary>
	/// Does nothing, blank method
	/// </summary>
	public void logFailedRequest (string url, string error)
	{
	}
}
