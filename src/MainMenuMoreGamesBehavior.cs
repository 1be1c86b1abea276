using UnityEngine;

public class MainMenuMoreGamesBehavior : MonoBehaviour {
    public string MoreGamesSceneName;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    /// <summary>
    /// Logs the tap, then loads the scene named in the Inspector.
    /// </summary>
    public void ButtonTapped()
    {
        LogEvents.logMainMenuToMoreGames();
        TransitionManager.GoToScene(MoreGamesSceneName);
    }
}
