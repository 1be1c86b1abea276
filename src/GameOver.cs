/*
 * Closes a match when the game-over scene starts. It records the score's rank, and saves and
 * submits the high score for the current dragon only when the score beats the stored one. It then
 * logs the result and handles the interstitial ad.
 */
using UnityEngine;

public class GameOver : MonoBehaviour {

    private static bool showAppODayBanner = true;

    // Use this for initialization
    void Start () {

        int newRank = Rank.Add(Score.Get());
        Score.Set("Rank", newRank);

        int highestScore = SaveHighestScore.getHighestScore(ThemeManager.getCurrentDragon());
        if(Score.Get()>highestScore){
            SaveHighestScore.setDragonHighscore(ThemeManager.getCurrentDragon(), Score.Get());
            SaveHighestScore.sendHighscoresToGamecenter();
        }

        // log result
        Analytics.LogResult();
        LogEvents.logGameScore(Score.Get());

        // No ad is shown or cached when the review prompt appears or the water dragon was bought;
        // otherwise the ad is shown now or only cached for later.
        if (!AskForReview.ShowPrompt() && !ThemeManager.boughtWaterDragon())
        {
            if (ChartBoostStarter.ShouldShowAtOtherMenu())
            {
                ChartBoostBindingZalvedor.showInterstitial(null);
            }
            else
            {
                ChartBoostBindingZalvedor.cacheInterstitial(null);
            }
        }
    }
}
