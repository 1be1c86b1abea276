using UnityEngine;
using System.Collections;

/// <summary>
/// Asks the game's server (Rank.GetServerURL) for its data when Rank says a refresh is due, and
/// after an answer schedules the next refresh. The request runs on an object of its own, made on
/// first use and kept across scene loads.
/// </summary>
public class ZalvedorServerManager : MonoBehaviour {

	private const string defaultName = "ZalvedorServerManager";

	/// <summary>
	/// The last request succeeded.
	/// </summary>
	public static bool isConnected = false;
	/// <summary>
	/// The last successful request brought a non-empty answer.
	/// </summary>
	public static bool hasData = false;

	/// <summary>
	/// Hours from a successful request to the next one.
	/// </summary>
	public float refreshHours = 24;

	private static ZalvedorServerManager _instance = null;

	private static ZalvedorServerManager instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType(typeof(ZalvedorServerManager)) as ZalvedorServerManager;

				if (_instance == null) {
					GameObject go = new GameObject(defaultName);
					DontDestroyOnLoad(go);
					_instance = go.AddComponent<ZalvedorServerManager>();
				}
			}

			return _instance;
		}
	}

	public static void Connect() {
		if (Rank.ShouldRefreshServer())
			instance.StartCoroutine(instance.Fetch(Rank.GetServerURL()));
	}

	private IEnumerator Fetch(string url) {
		// Without an address there is nothing to ask; the refresh stays due.
		if (string.IsNullOrEmpty(url))
			yield break;

		WWW www = new WWW(url);
		yield return www;

		isConnected = string.IsNullOrEmpty(www.error);
		hasData = isConnected && !string.IsNullOrEmpty(www.text);
		// A failed request leaves the refresh due, so the next menu visit asks again.
		if (isConnected)
			Rank.SetTimeServerRefresh(refreshHours);
	}
}
