/*
 * Survey answer button: a tap records answeredPrefsKey as 1 in PlayerPrefs, logs an analytics
 * event built from the inspector fields, then moves to nextScene.
 */
using UnityEngine;

public class SurveyButton : MonoBehaviour {

	public string page = "Page";
	public string category = "Category";
	public string action = "Action";
	public string label = "label";
	public int value = 1;
	public string answeredPrefsKey = "AnsweredPrefsKey";
	public string nextScene = "MainMenu";
	
	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {

	}

	void OnTap() {
		PlayerPrefs.SetInt(answeredPrefsKey, 1);
		Google.analytics.logEvent(page, category, action, label, value);
		TransitionManager.GoToScene(nextScene);
	}
}
