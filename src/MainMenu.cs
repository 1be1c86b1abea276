/*
 * Sets up the main menu. It logs install and session analytics once per app run, resets the score,
 * handles the interstitial ad, and removes the game-center button.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {

    // Use this for initialization
    private static bool newSession = true;
    public GameObject GameCenterButton;
	void Start () {
        // newSession is static, so it survives scene reloads and these calls run only on the first
        // menu load of a run.
        if(newSession)
        {
            Analytics.LogFreshInstall();
            Analytics.LogSession();
            newSession=false;
        }

        Score.Reset();

        if (!AskForReview.ShowPrompt() && !ThemeManager.boughtWaterDragon())
        {
            if (ChartBoostStarter.ShouldShowAtMainMenu())
            {
                ChartBoostBindingZalvedor.showInterstitial(null);
                // The isCached flag is cleared after showing, so the next menu visit caches a new
                // ad. Caching is skipped while the flag is set.
                ChartBoostBindingZalvedor.isCached = false;
            }
            else if (!ChartBoostBindingZalvedor.isCached)
            {
                ChartBoostBindingZalvedor.cacheInterstitial(null);
                ChartBoostBindingZalvedor.isCached = true;
            }
        }

        // The button is destroyed on every menu load, whatever the other checks found.
        Destroy(GameCenterButton);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
