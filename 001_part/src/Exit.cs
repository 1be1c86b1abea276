using UnityEngine;

public class Exit : MonoBehaviour {
	public Exit ()
	{
	}
	
	// Use this for initialization
	void Start () {

		DontDestroyOnLoad(gameObject);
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
