/*
 * Loads an AdMob interstitial at Start, then each frame shows the show button while it is loaded
 * and the Request button otherwise. ReloadInterstitial starts a fresh load and RequestInterstitial
 * displays the ad only once loaded.
 */
using UnityEngine;

public class AdMobLoader : MonoBehaviour {

	private GoogleMobileAds.Api.InterstitialAd interstitial;

	public Button show;
	public Button Request;

	void Start () {
		ReloadInterstitial();
	}
	
	void Update () {
		// Relies on Start having already created interstitial.
		if(interstitial.IsLoaded()) {
			Request.gameObject.SetActive(false);
			show.gameObject.SetActive(true);
		}
		else{
			Request.gameObject.SetActive(true);
			show.gameObject.SetActive(false);
		}
	}

	public void ReloadInterstitial(){
		Debug.Log("AdMob ID: YOUR_ADMOB_INTERSTITIAL_UNIT_ID");
		string unitId="YOUR_ADMOB_INTERSTITIAL_UNIT_ID";
		// Each call builds a new InterstitialAd and replaces the previous reference.
		interstitial = new GoogleMobileAds.Api.InterstitialAd(unitId);
		// Create an empty ad request.
		GoogleMobileAds.Api.AdRequest request = new GoogleMobileAds.Api.AdRequest.Builder().Build();
		// Load the interstitial with the request.
		Debug.Log("load admob interstitial");
		interstitial.LoadAd(request);


	}

	public void RequestInterstitial(){
		// Check the loaded status of the interstitial.
		if (interstitial.IsLoaded()) {
			// Show the interstitial.
			Debug.Log("show admob interstitial");
			interstitial.Show();
		}
		else{
			Debug.Log("Interstitial not loaded");
		}
	}
}
