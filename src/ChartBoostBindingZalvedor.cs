/*
 * Static front for Chartboost interstitials and more-apps pages that picks its behaviour from the
 * target PlataformManager reports on each call. Android forwards to the Chartboost plugin, the
 * editor only logs the call with its arguments, and on iOS the call does nothing.
 */
using UnityEngine;
using Prime31;

public class ChartBoostBindingZalvedor : MonoBehaviour
{
	// variable
	public static bool isCached = false;

	public static void init (string appId, string appSignature)
	{
		PlataformTarget mPlataformTarget = PlataformManager.getPlataformTarget ();

		// The target is looked up again on every call rather than kept, so each method follows
		// whatever PlataformManager reports at that moment.
		switch (mPlataformTarget) {

		case PlataformTarget.IOS:
			break;

		case PlataformTarget.ANDROID:	
			ChartboostAndroid.init (appId, appSignature, true);
			break;

		case PlataformTarget.EDITOR:
			Debug.Log ("INIT CHARTBOOST: " + appId + " - " + appSignature);
			break;
		}
	}
    
	public static void cacheInterstitial (string location)
	{
		PlataformTarget mPlataformTarget = PlataformManager.getPlataformTarget ();
        
		switch (mPlataformTarget) {
        
		case PlataformTarget.IOS:
			break;
        
		case PlataformTarget.ANDROID:	
			ChartboostAndroid.cacheInterstitial (location);
			break;
        
		case PlataformTarget.EDITOR:
			Debug.Log ("CHARTBOOST: cacheInterstitial -  " + location);
			break;
		}
	}
    
	/// <summary>
	/// In the editor this only logs, so no ad flow can be exercised there.
	/// </summary>
	public static void showInterstitial (string location)
	{
		PlataformTarget mPlataformTarget = PlataformManager.getPlataformTarget ();
        
		switch (mPlataformTarget) {
        
		case PlataformTarget.IOS:
			break;
        
		case PlataformTarget.ANDROID:	
			ChartboostAndroid.showInterstitial (location);
			break;
        
		case PlataformTarget.EDITOR:
			Debug.Log ("CHARTBOOST: showInterstitial -  " + location);
			break;
		}
	}
    
	public static void cacheMoreApps ()
	{
		PlataformTarget mPlataformTarget = PlataformManager.getPlataformTarget ();
        
		switch (mPlataformTarget) {
        
		case PlataformTarget.IOS:
			break;
        
		case PlataformTarget.ANDROID:	
			// Both more-apps calls send the fixed location "None" instead of taking one from the
			// caller.
			ChartboostAndroid.cacheMoreApps ("None");
			break;
        
		case PlataformTarget.EDITOR:
			Debug.Log ("CHARTBOOST: cacheMoreApps()");
			break;
		}
	}
    
	public static void showMoreApps ()
	{
		PlataformTarget mPlataformTarget = PlataformManager.getPlataformTarget ();
        
		switch (mPlataformTarget) {
        
		case PlataformTarget.IOS:
			break;
        
		case PlataformTarget.ANDROID:	
			ChartboostAndroid.showMoreApps ("None");
			break;
        
		case PlataformTarget.EDITOR:
			Debug.Log ("CHARTBOOST: showMoreApps()");
			break;
		}
	}
}
