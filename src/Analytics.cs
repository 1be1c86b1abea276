/*
 * Sends usage events to Google analytics under one app name and keeps counters in PlayerPrefs
 * across launches. LogFreshInstall sets isInitialized, which LogMatch, LogResult and the social
 * loggers require before sending anything; LogSession does not check it. A counter reads as 1 when
 * its key is absent and is stored incremented after its event. LogSession deletes the per-session
 * match key, so the next session's match count restarts at 1.
 */
using UnityEngine;

public class Analytics {
	public const string appName = "RiverDragon_1.0";
	
	public static bool isInitialized = false;

	// Stock un log systeme
	public static void LogFreshInstall(){
		// Set before the install check, so later launches enable logging too, not only the first.
		isInitialized = true;
		if(PlayerPrefs.GetInt ("FreshInstall", 0)==0){//We check that the game was never launched on this device
			Google.analytics.logEvent(appName, "Stats", "FreshInstall");
			PlayerPrefs.SetInt ("FreshInstall", 1);
		}
	}

	public static void LogSession(){
		// Example: on the first session the default 1 is logged and 2 is stored.
		int localCount = PlayerPrefs.GetInt ("SessionsCount", 1);
		Google.analytics.logEvent(appName, "Stats", "NewSession", localCount.ToString(), localCount);
		PlayerPrefs.SetInt ("SessionsCount", ++localCount);
		PlayerPrefs.DeleteKey ("MatchsBySession");
	}
	
	//On s'occupe du log des parties
	public static void LogMatch(){
		if(!isInitialized){
			return;
		}
		int localCount = PlayerPrefs.GetInt ("MatchTotalCount", 1);
		Google.analytics.logEvent(appName, "Stats", "MatchTotal", localCount.ToString(), localCount);
		PlayerPrefs.SetInt ("MatchTotalCount", ++localCount);
		
		localCount = PlayerPrefs.GetInt ("MatchsBySession", 1);
		Google.analytics.logEvent(appName, "Stats", "MatchsBySession", localCount.ToString(), localCount);
		PlayerPrefs.SetInt ("MatchsBySession", ++localCount);
	}
	
	public static void LogResult(){
		if(!isInitialized){
			return;
		}
		Google.analytics.logEvent(appName, "Stats", "Score", Score.Get().ToString(), Score.Get());
		Google.analytics.logEvent(appName, "Stats", "Time", Mathf.RoundToInt(Score.GetTime()).ToString(), Mathf.RoundToInt(Score.GetTime()));
		if(Score.Get("BlackDragon") > 0){
			Google.analytics.logEvent(appName, "Stats", "BlackDragon");
		}
		// A Reason of 0 is reported as arrow; any other value is reported as rock.
		string valueString = (Score.Get("Reason") == 0)?"arrow":"rock";
		Google.analytics.logEvent(appName, "Stats", "DeathReason", valueString, Score.Get("Reason"));
	}
	// Fin du log système

	//Analytics Facebook et social
	public static void LogPostFacebook(string username){
		if(!isInitialized){
			return;
		}
		Debug.Log("Message posted on Facebook");
		Google.analytics.logEvent(appName, "PostFacebook", "UserName", username+" Score: "+Score.Get().ToString());
	}
	
	//Analytics Twitter
	public static void LogPostTwitter(string username){
		if(!isInitialized){
			return;
		}
		Debug.Log("Message posted on Twitter");
		Google.analytics.logEvent(appName, "PostTwitter", "UserName", username+" Score: "+Score.Get().ToString());
	}
}
