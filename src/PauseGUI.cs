/*
 * Draws a pause button during play and, when paused, a dimmed overlay with quit, retry and resume
 * buttons placed from scene placeholders via GUIHelper. Pausing freezes time and mutes audio, and
 * may first show or cache an interstitial. Each button on the overlay calls Resume before the game
 * continues or a scene loads.
 */
using UnityEngine;

public class PauseGUI : MonoBehaviour {
	public Texture bg;
	public GameObject pauseButtonPlaceholder;
	public Texture pauseButtonTexture, resumeButtonTexture;
	Rect pauseButtonRect;
	
	bool paused = false;
	
	public GameObject quitButtonPlaceholder;
	public Texture quitButtonTexture;
	Rect quitButtonRect;
	public GameObject retryButtonPlaceholder;
	public Texture retryButtonTexture;
	Rect retryButtonRect;
	
	public GameObject bigResumeButtonPlaceholder;
	public Texture bigResumeButtonTexture;
	Rect bigResumeButtonRect;
	
	public Texture buttonBgTexture;
	
	public AudioClip sound;
	
	Dragon dragon;
	
	void Awake() {
		useGUILayout = false;
		// Found once here; OnGUI reads its dead flag to hide the pause button after death.
		dragon = FindObjectOfType(typeof(Dragon)) as Dragon;
	}
	
	void Start() {
		// Rects are computed once, and each placeholder is hidden by the conversion.
		pauseButtonRect = GUIHelper.PlaceholderToRect(pauseButtonPlaceholder);
		
		quitButtonRect = GUIHelper.PlaceholderToRect(quitButtonPlaceholder);
		retryButtonRect = GUIHelper.PlaceholderToRect(retryButtonPlaceholder);
		
		bigResumeButtonRect = GUIHelper.PlaceholderToRect(bigResumeButtonPlaceholder);
	}
	
	void OnGUI() {
		GUIHelper.MakeRelative();
		
		if(!paused) {
			if(!dragon.dead) {
				GUI.DrawTexture(pauseButtonRect, pauseButtonTexture);
				if(GUI.Button(pauseButtonRect,string.Empty,GUI.skin.label)) {
					AudioManager.PlaySFX(sound);
					Pause();
					TouchController.IgnoreTouchsUntilNextFrame();
				}
			}
		}
		else {
			// The background is drawn at 0.8 alpha, then alpha is reset so the buttons draw
			// opaque.
			Color c = GUI.color;
			c.a = 0.8f;
			GUI.color = c;
			GUI.DrawTexture(GUIHelper.GetFullscreenRect(),bg);
			c.a = 1;
			GUI.color = c;
			GUI.DrawTexture(quitButtonRect, buttonBgTexture);
			GUI.DrawTexture(quitButtonRect, quitButtonTexture);
			if(GUI.Button(quitButtonRect, string.Empty, GUI.skin.label)) {
				// Resume comes first because the time scale is global and would stay at 0 in the
				// loaded scene.
				Resume();
				AudioManager.PlaySFX(sound);
				Application.LoadLevel("MainMenu");
			}
			GUI.DrawTexture(retryButtonRect, buttonBgTexture);
			GUI.DrawTexture(retryButtonRect, retryButtonTexture);
			if(GUI.Button(retryButtonRect, string.Empty, GUI.skin.label)) {
				Resume();
				AudioManager.PlaySFX(sound);
				Application.LoadLevel("GamePlay");
			}
			GUI.DrawTexture(bigResumeButtonRect, bigResumeButtonTexture);
			if(GUI.Button(bigResumeButtonRect,string.Empty,GUI.skin.label)) {
				Resume();
				AudioManager.PlaySFX(sound);
				TouchController.IgnoreTouchsUntilNextFrame();
			}
		}
	}

	////////////////////// MOD BEGIN ////////////////////////////////
	
	private void Pause()
	{
		Debug.Log("Pause Called");
		
		// Prompt user to Rate the app if conditions are met and interstitial will not be called
		if (!AskForReview.ShowPrompt() && !ThemeManager.boughtWaterDragon())
		{
			if( ChartBoostStarter.ShouldShowAtOtherMenu() )
			{
				ChartBoostBindingZalvedor.showInterstitial(null);
				ChartBoostBindingZalvedor.isCached = false;
			}
			else if( !ChartBoostBindingZalvedor.isCached )
			{
				ChartBoostBindingZalvedor.cacheInterstitial(null);
				ChartBoostBindingZalvedor.isCached = true;
			}
		}
		
		// A time scale of 0 halts time-based updates until Resume sets it back to 1.
		Time.timeScale = 0;
		AudioManager.Mute();
		paused = true;
	}
	
	void OnApplicationQuit()
	{
		Pause();
	}

	/// <summary>
	/// Pauses whether the app is losing or regaining focus, because the pause argument is ignored.
	/// </summary>
	void OnApplicationPause(bool pause)
	{
		Pause();
	}

	public void Resume() {
		Time.timeScale = 1;
		AudioManager.Unmute();
		paused = false;
	}
	////////////////////// MOD END ////////////////////////////////
}
