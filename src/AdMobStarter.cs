using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Owns the AdMob interstitial shown when the dragon dies. It sits on the AdMob prefab beside
/// AdMobListener, which subscribes to the interstitial in its Start, so it is made in Awake.
/// </summary>
public class AdMobStarter : MonoBehaviour {

	private const string adUnitId = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";

	public static AdMobStarter instance;
	public InterstitialAd interstitial;

	void Awake() {
		instance = this;
		interstitial = new InterstitialAd(adUnitId);
	}

	public void LoadInterstitial() {
		// An empty request.
		interstitial.LoadAd(new AdRequest.Builder().Build());
	}

	public bool CheckInterstitialLoad() {
		return interstitial.IsLoaded();
	}

	public void ShowInterstitial() {
		interstitial.Show();
	}
}
