/*
 * Routes AdColony video callbacks into log lines. When a video finishes and a saved preference
 * flags the water dragon video, it also switches the current dragon and returns to the main menu.
 * OnVideoShow has to run before a video so that the callbacks are attached.
 */
using UnityEngine;

public class AdColonyListener : MonoBehaviour {
	 public static AdColonyListener instance;
	
	 public static event AdColony.AdAvailabilityChangeDelegate AdAvailabilityChangeEvent;
	 public static event AdColony.V4VCResultDelegate V4VCResultEvent;
	 public static event AdColony.VideoFinishedDelegate VideoFinishedEvent;
	 public static event AdColony.VideoStartedDelegate VideoStartedEvent;
	
	 void Awake() {
		instance = this;
	}

	public void OnVideoShow() {
		
		// Plain assignment replaces any earlier handler, so calling this before every video never
		// stacks duplicates.
		AdColony.OnVideoStarted = VideoStarted;
		AdColony.OnVideoFinished = VideoFinished;
		AdColony.OnV4VCResult = V4VCResult;
		AdColony.OnAdAvailabilityChange = AdAvailabilityChange;
		
	}
	
	
  void AdAvailabilityChange(bool avaible, string zoneId) {
		Debug.Log ("AdAvailabilityChange");
		}
  void V4VCResult(bool sucess, string name, int amount) {
		Debug.Log ("V4VCResult");
	}
  void VideoFinished(bool adShown) {
		Debug.Log ("VideoFinished");

		// A missing key reads as 0, so the dragon switch happens only after something stored 1
		// under this key.
		if(PlayerPrefs.GetInt("useWaterDragonVideo") == 1)
		{
			AudioManager.Unmute();
			ThemeManager.SetCurrentDragon(DragonsTypes.WaterDragon);
            Application.LoadLevel("MainMenu");
		}
	}
  void VideoStarted() {
	Debug.Log ("VideoStarted");
		}

}
