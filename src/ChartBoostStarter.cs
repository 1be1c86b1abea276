/*
 * Initialises Chartboost with per-platform keys in Start, then limits interstitials with two
 * static counter-and-deadline pairs: one for the main menu and one for other menus. A true answer
 * from either Should method resets both pairs and logs an analytics event. If Start has not run,
 * every count is zero, so every call returns true.
 */
using UnityEngine;

public class ChartBoostStarter : MonoBehaviour
{
	/// <summary>
	/// Live countdowns and absolute deadlines measured in Time.realtimeSinceStartup seconds; the
	/// Ini_ fields keep the configured intervals used to reset them.
	/// </summary>
	private static int MMCount=0;
	private static float MMTime=0;
	private static int OMCount=0;
	private static float OMTime=0;
	
	private static int Ini_MMCount=0;
	private static float Ini_MMTime=0;
	private static int Ini_OMCount=0;
	private static float Ini_OMTime=0;
	
	private Category categoryToUseForBuild;
	private PlataformTarget plataformToUseForBuild;
	
	public float MainMenuIntervalTimer=0;
	public int MainMenuIntervalCount=0;
	public float OtherMenusIntervalTimer=0;
	public int OtherMenusIntervalCount=0;


	void Start() 
	{
		categoryToUseForBuild = PlataformManager.getCategory();
		plataformToUseForBuild = PlataformManager.getPlataformTarget();
		
		string appKey = string.Empty;
		string appSign = string.Empty;
		
		switch(plataformToUseForBuild)
		{
			case PlataformTarget.ANDROID:
					appKey = "YOUR_CHARTBOOST_ANDROID_APP_ID";
					appSign = "YOUR_CHARTBOOST_ANDROID_APP_SIGNATURE";
					break;
			case PlataformTarget.IOS:
					appKey = "YOUR_CHARTBOOST_IOS_APP_ID";
					appSign = "YOUR_CHARTBOOST_IOS_APP_SIGNATURE";
					break;
		}
		
		ChartBoostBindingZalvedor.init(appKey, appSign);
		Debug.Log("Chartboost Initialized ["+appKey+"]");

    /*     INICIO CHARTBOOST    Interval Count Below */
		//Timer - Count -- Setting / Actualizacion de valores
		MMCount = Ini_MMCount = MainMenuIntervalCount;
		MMTime = Ini_MMTime = MainMenuIntervalTimer;
		OMCount = Ini_OMCount = OtherMenusIntervalCount;
		OMTime = Ini_OMTime = OtherMenusIntervalTimer;
		//Lanzar reloj
		MMTime = MMTime+Time.realtimeSinceStartup;
		OMTime = OMTime+Time.realtimeSinceStartup;
		/*     FIN CHARTBOOST   Interval Count Below */
	}
	
	public static bool ShouldShowAtMainMenu()
	{
	/*     INICIO CHARTBOOST   Interval For Main Menu Below */
		MMCount--;	
		// The call is counted before the test, so with MainMenuIntervalCount 3 the third call
		// returns true unless the timer ran out first; a count of 0 or less makes every call
		// return true.
		if(MMCount <= 0 || Time.realtimeSinceStartup > MMTime)
		{	
			MMCount = Ini_MMCount;
			MMTime = Time.realtimeSinceStartup + Ini_MMTime;
			// The other-menu pair is reset too, so showing an ad here restarts both intervals.
			OMCount = Ini_OMCount;
			OMTime = Time.realtimeSinceStartup + Ini_OMTime;
			LogEvents.ChartBoostOnMainMenu();
			
			Debug.Log("ChartBoost ShouldShowAtMainMenu() == true");
			return true;
		}
		return false;
	/*     FIN CHARTBOOST   Interval For Main Menu Below */
	}
	
	public static bool ShouldShowAtOtherMenu()
	{
		OMCount--;
	/*     INICIO CHARTBOOST   Interval For Other Menu */
		if(OMCount <= 0 || Time.realtimeSinceStartup > OMTime)
		{
			OMCount = Ini_OMCount;
			OMTime = Time.realtimeSinceStartup + Ini_OMTime;	
			MMCount = Ini_MMCount;
			MMTime = Time.realtimeSinceStartup + Ini_MMTime;
			LogEvents.ChartBoostOnLevels();
			
			Debug.Log("ChartBoost ShouldShowAtOtherMenu() == true");
			return true;			
		}	
		return false;
	/*     FIN CHARTBOOST   Interval For Other Menu */
	}
}
