using UnityEngine;

public class ClearRankButton : MonoBehaviour {


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Clears rankings and the highest score, then returns to the main menu.
	/// </summary>
	void OnTap() {
		Rank.Clear();
		SaveHighestScore.clear();
		TransitionManager.GoToScene("MainMenu");
	}
}
