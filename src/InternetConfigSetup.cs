/// <summary>
/// What InternetConfig needs to ask the server for the remote config.
/// </summary>
public struct InternetConfigSetup {
	public string URL;
	public string bundleVersion;
	public string bundleIdentifier;
	public string password;
}
