using UnityEngine;

/// <summary>
/// Tells whether the first-play tutorial is still needed: true until it has once been finished.
/// </summary>
public static class FirstOpenDetector {

	private const string NEED_HELP_KEY = "NeedHelp";

	public static bool NeedHelp {
		get { return PlayerPrefs.GetInt(NEED_HELP_KEY, 1) == 1; }
		set { PlayerPrefs.SetInt(NEED_HELP_KEY, value ? 1 : 0); }
	}
}
