/*
 * Logs every event of the shared AdMob interstitial. When the ad closes, it loads the GameOver
 * scene and unmutes audio. Start takes the interstitial from AdMobStarter's instance and
 * subscribes, OnDisable unsubscribes, and the object survives scene loads.
 */
using UnityEngine;
using System;
using GoogleMobileAds.Api;

public class AdMobListener : MonoBehaviour
{
	private InterstitialAd interstitial;
	public static AdMobListener instance;
	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		interstitial = AdMobStarter.instance.interstitial;
		// Unity runs OnEnable before Start, while interstitial is still null, so the subscription
		// is repeated here once the reference is set.
		OnEnable ();

		// Keeps the subscriptions alive across the scene load that AdClosed itself triggers.
		DontDestroyOnLoad(gameObject);
	}

	void OnEnable()
	{
		if (interstitial != null) {
			interstitial.AdFailedToLoad += AdFailedToLoad;
			interstitial.AdLoaded += AdLoaded;
			interstitial.AdOpened += AdOpened;
			interstitial.AdClosing += AdClosing;
			interstitial.AdClosed += AdClosed;
			interstitial.AdLeftApplication += AdLeftApplication;
		}
	}
	
	void OnDisable()
	{
		if (interstitial == null) return;
		interstitial.AdFailedToLoad -= AdFailedToLoad;
		interstitial.AdLoaded -= AdLoaded;
		interstitial.AdOpened -= AdOpened;
		interstitial.AdClosing -= AdClosing;
		interstitial.AdClosed -= AdClosed;
		interstitial.AdLeftApplication -= AdLeftApplication;
	}
	
	public void AdFailedToLoad(object obj, AdFailedToLoadEventArgs message)
	{
		Debug.Log("adMob AdFailedToLoad");
	}
	
	public void AdLoaded(object obj,EventArgs message)
	{
		Debug.Log("adMob AdLoaded");
	}

	public void AdOpened(object obj,EventArgs message)
	{
		Debug.Log("adMob AdOpened");
	}
	
	public void AdClosing(object obj,EventArgs message)
	{
		Debug.Log("adMob AdClosing");
	}

	public void AdClosed(object obj,EventArgs message)
	{
		Debug.Log("adMob AdClosed");
		Application.LoadLevel("GameOver");
		AudioManager.Unmute ();
	}
	
	public void AdLeftApplication(object obj,EventArgs message)
	{
		Debug.Log("adMob AdLeftApplication");
	}
}
