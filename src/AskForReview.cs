using UnityEngine;
using System;

/// <summary>
/// Shows a store rating prompt only after it is unlocked, no earlier than minutesBeforePrompt after
/// first launch, and then at most once per minutesBetweenPrompt. The state is kept in PlayerPrefs
/// across runs.
/// </summary>
public class AskForReview : MonoBehaviour 
{
	private const string ppUnlock = "AskForReview_UnLock";
	private const string ppNextTimestamp = "AskForReview_Timestamp";

	public int minutesBeforePrompt;
	public int minutesBetweenPrompt;
	public bool startLocked;
	
	//Estos Strings de url no deberian ser en numericos. Se usan solo para parte del Link en Games, para Entertainnment y android
	public string appStoreID_Games;
	public string appStoreID_Entertainment;
	public string appStoreID_Android;			// In Android I use the entire URL
	
	private PlataformTarget plataformToUseForBuild;
	private Category categoryToUseForBuild;
	
	public string promptTitle = "Please Rate ;)";
	public string promptMessage = "Give us a nice review to keep the updates coming.";
	
	private string url = string.Empty;
	
	private static AskForReview _instance = null;
	/// <summary>
	/// Looked up lazily in the scene. If there is none, it stays null after a warning, and
	/// ShowPrompt then cannot read the title, message or URL when a prompt is due.
	/// </summary>
	private static AskForReview instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = FindObjectOfType(typeof(AskForReview)) as AskForReview;
				if(_instance == null)
				{
					Debug.LogWarning("AskForReview Class was not instantiate!!");
				}
			}
			
			return _instance;
		}
	}
	
	void Start () 
	{
		DontDestroyOnLoad(gameObject);
		plataformToUseForBuild = PlataformManager.getPlataformTarget();
		categoryToUseForBuild = PlataformManager.getCategory();
		
		string categoryString = string.Empty;
		
		switch(categoryToUseForBuild)
		{
			case Category.Entertainment:
					categoryString = appStoreID_Entertainment.Trim();
					break;
			case Category.Games:
					categoryString = appStoreID_Games.Trim();
					break;

			case Category.Debug:
					categoryString = appStoreID_Games.Trim();
					break;		
		}
		
		// Android replaces the category ID with the full store URL, which is used as is.
		if(plataformToUseForBuild == PlataformTarget.ANDROID)
		{
			categoryString = appStoreID_Android.Trim();
		}
		
		switch(plataformToUseForBuild)
		{
			case PlataformTarget.IOS:
					url = @"itms-apps://ax.itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?type=Purple+Software&id=" + categoryString;
					break;
			case PlataformTarget.ANDROID:
					url = categoryString;
					break;
		}
		
		
		
        /*
        
        HOW TO USE ME
        
        [1] Set this variables to proper values in Inspector Panel
        
        1.1 AskForReview.minutesBeforePrompt
    
        1.2 AskForReview.minutesBetweenPrompt
        
        1.3 AskForReview.startLocked
  
        1.4.a AskForReview.appStoreID_Games     (Put the ID of Games App - It is something like 123456abc) 

        1.4.b AskForReview.appStoreID_Entertainment     (Put the ID of Entertainment App - It is something like 123456abc) 

        1.4.c AskForReview.appStoreID_Android     (Put the entire URL of the Android App) 
        
        
        [2] In Levels Completed or any place were you want to show the prompt call:

	    AskForReview.ShowPrompt();
	*/
        if(!startLocked)
		{
			// The unlock is saved and never cleared here, so later setting startLocked does not
			// relock a device that was unlocked before.
			PlayerPrefs.SetInt(ppUnlock, 1);
		}
		// Only the first run sets the first-prompt time, so restarts do not push it back. For
		// example, with 60 the first prompt comes at least an hour after first launch.
		if (!PlayerPrefs.HasKey(ppNextTimestamp))
		{
			DateTime time = DateTime.Now.AddMinutes(minutesBeforePrompt);
			PlayerPrefs.SetString(ppNextTimestamp, time.ToString());
		}
	}
		
	public static bool ShowPrompt()
	{
		DateTime nextPromptTimestamp = DateTime.Now;
		// If parsing fails, nextPromptTimestamp becomes DateTime.MinValue, so an unlocked prompt
		// shows straight away. Timestamps are written and read in the current culture's format.
		if (!DateTime.TryParse(PlayerPrefs.GetString(ppNextTimestamp, string.Empty), out nextPromptTimestamp))
		{
			Debug.LogWarning("Timestamp on AskForReview saved is not good to parse");
		}
		if (PlayerPrefs.GetInt(ppUnlock, 0) == 1)
		{
			if (DateTime.Now.CompareTo(nextPromptTimestamp) >= 0)
			{
				EtceteraBindingZalvedor.askForReview(
					0, 	// PP-->0, LITE-->1
                    0,     // app ID //Esto numerico no se usa.
                    instance.promptTitle, instance.promptMessage,  
					instance.url);
                
                // The next prompt is due minutesBetweenPrompt from now. For example, 1440 allows
                // at most one prompt a day.
                nextPromptTimestamp = DateTime.Now.AddMinutes(instance.minutesBetweenPrompt);
                PlayerPrefs.SetString(ppNextTimestamp, nextPromptTimestamp.ToString());
				return true;
			}
		}
		return false;
	}
	
	public static bool Unlock(bool showPromptNow = true)
	{
		// Returns false and shows nothing if already unlocked.
		if (PlayerPrefs.GetInt(ppUnlock, 0) == 1) //already unlocked.
		{
			return false;
		}
		PlayerPrefs.SetInt(ppUnlock, 1);
		if (showPromptNow)
		{
			// Setting the due time to now makes ShowPrompt's time check pass at once.
			PlayerPrefs.SetString(ppNextTimestamp, DateTime.Now.ToString());
			ShowPrompt();
		}
		return true;
	}
}
