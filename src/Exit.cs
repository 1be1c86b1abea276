/*
 * Turns the back key into a quit prompt on the main menu and into a return to the main menu from
 * other scenes whose names lack "GamePlay". The object survives scene loads, so it keeps listening
 * for the key and the alert answer.
 */
using UnityEngine;

public class Exit : MonoBehaviour {
	public Exit ()
	{
	}
	
	// Use this for initialization
	void Start () {

		DontDestroyOnLoad(gameObject);
		Prime31.EtceteraAndroidManager.alertButtonClickedEvent += OnAlertButtonClicked;
	}
	
	// The answer to the question OnTouchExit asked: "Yes" quits, "No" goes on.
	void OnAlertButtonClicked(string button)
	{
		// The flag set by OnTouchExit lets only this alert's answer quit, and clearing it first
		// means each answer is used once.
		if(PlayerPrefs.GetInt("openExitAlert") != 1)
			return;
		PlayerPrefs.SetInt("openExitAlert", 0);
		if(button == "Yes")
			Application.Quit();
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(Application.loadedLevelName == "MainMenu")
				OnTouchExit();
			else if(!Application.loadedLevelName.Contains("GamePlay"))
				Application.LoadLevel("MainMenu");
		}
	}
	
	public static void OnTouchExit()
	{		
		EtceteraAndroid.showAlert("Notification", "Do You want exit?", "Yes", "No");
		PlayerPrefs.SetInt("openExitAlert", 1);
	}
}
