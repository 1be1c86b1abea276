/*
 * Handles sign-in to the platform's social service and score reporting through static state.
 * CallGameCenter starts authentication or, once signed in, opens the leaderboard.
 * ProcessAuthentication records the result, and ReportScore does nothing until loginSuccess is
 * set.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class GameCenter : MonoBehaviour
{
	public static bool onLoginProccess;
	public static bool loginSuccess;
	public static string userLogin = string.Empty;
	
	static System.Action<bool> aw;

	void Start ()
	{

	}

	public void CallGameCenter ()
	{
		if (!loginSuccess) {
			// The pending flag stops repeated taps from starting a second authentication before
			// the first one answers.
			if (!onLoginProccess) {
				onLoginProccess = true;
				Social.localUser.Authenticate (ProcessAuthentication);
			}
		} else {
			Social.ShowLeaderboardUI ();
		}
	}

	public static void EndSession ()
	{
		
	}

	public static void ProcessAuthentication (bool success)
	{
		Debug.Log ("Proccess Authentication");
		if (success) {
			loginSuccess = true;
			SaveHighestScore.sendHighscoresToGamecenter ();
			
			userLogin = Social.localUser.userName;
		} else {
			loginSuccess = false;
		}

		// Cleared on both outcomes, so after a failed sign-in the next CallGameCenter tries again.
		onLoginProccess = false;
	}

	public static void ProcessLoadedAchievements (IAchievement[] achievements)
	{
		if (achievements.Length == 0) {
			Debug.Log ("Error: no achievements found");
		} else {
			Debug.Log ("Got " + achievements.Length + " achievements");
		}

		// Reports Achievement01 as complete whatever the loaded list held, even when it was empty.
		Social.ReportProgress ("Achievement01", 100.0, (bool result) => {
			if (result) {
				Debug.Log ("Successfully reported achievement progress");
			} else {
				Debug.Log ("Failed to report achievement");
			}
		});
	}

	/// <summary>
	/// Returns silently before sign-in. After that the devices report to Social, the editor only logs.
	/// </summary>
	public static void ReportScore (int score, string LeaderboardId)
	{
		if (!loginSuccess)
			return;


		PlataformTarget mPlataformTarget = PlataformManager.getPlataformTarget ();

		switch(mPlataformTarget)
		{
		// No statements follow this label, so iOS shares the Android branch and reports through
		// Social.
		case PlataformTarget.IOS:
	
			
		case PlataformTarget.ANDROID:
			Social.ReportScore (score, LeaderboardId, (bool result) => {
				if (result) {
					Debug.Log ("Successfully reported score on " + LeaderboardId);
				} else {
					Debug.Log ("Failed to report score");
				}
			});
			break;
			
			
		case PlataformTarget.EDITOR:
			
			Debug.Log ("Report on " + LeaderboardId);
			break;
		}
	}
	
}
