/*
 * Plays runs through GamePlay into GameOver and checks the ranking rows, the saved high score, the
 * choice between shop and more games, the main menu's start-of-session work and the boot from
 * Splash. ToGameOver builds on GamePlayTests.ToGamePlay and then Die. Die adds the given points,
 * sends Hit with 1000 to the Dragon and waits for GameOver, so each ranking test starts from a
 * finished run whose score is those points plus the run's own time points.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// After the run and around it: game over, the ranking, shop or more games, the main menu and the
/// boot, each from the start.
/// </summary>
public class MenuTests : TestGame
{
    /// <summary>
    /// A run that scores the given points above its time points, then dies.
    /// </summary>
    static void ToGameOver(int points)
    {
        GamePlayTests.ToGamePlay();
        Die(points);
    }

    /// <summary>
    /// The run in GamePlay scores the given points above its time points, then dies.
    /// </summary>
    static void Die(int points)
    {
        Score.Add("Points", points);
        // A hit of 1000 must end the run, which the wait and the assert below confirm.
        Find<Dragon>().SendMessage("Hit", 1000f);
        FramesUntilScene("GameOver");
        Frames(2);
        Assert.Equal("GameOver", Application.loadedLevelName);
    }

    [Fact]
    public void GameOverRanksTheRunSavesTheVerifiedHighScoreAndLogsTheResult()
    {
        ToGameOver(120);
        int score = Score.Get();
        // The first run takes rank 0, is shown in yellow, and sets the normal dragon's high score
        // to its score.
        Assert.Equal(0, Score.Get("Rank"));
        Assert.Equal(score.ToString(), TextOf("Rank 1/Points"));
        Assert.Equal(Color.yellow, At("Rank 1/Player").renderer.material.color);
        Assert.Equal(score, SaveHighestScore.getHighestScore(DragonsTypes.NormalDragon));
        Assert.Contains(PluginLog.Calls, c => c.Contains("Stats Score " + score));
        Assert.Contains(PluginLog.Calls, c => c.StartsWith("[Chartboost] cacheInterstitial") || c.StartsWith("[Chartboost] showInterstitial"));

        Run("tap Retry");
        FramesUntilScene("GamePlay");
        // A second run with no extra points ranks 1 and leaves the high score unchanged.
        Die(0);
        Assert.Equal(1, Score.Get("Rank"));
        Assert.Equal(score, SaveHighestScore.getHighestScore(DragonsTypes.NormalDragon));
    }

    [Fact]
    public void TheNewRowIsRenamedThroughTheKeyboardAndClearEmptiesTheRanking()
    {
        ToGameOver(50);
        Assert.Equal("Tap to change", TextOf("Rank 1/Player"));
        // Typing after tapping a row other than the new one leaves that row's name empty. Only the
        // new row, Rank 1, takes the typed name.
        Run("tap Rank 2", "type Nobody", "frames 1");
        Assert.Equal(string.Empty, Rank.GetName(1));
        Run("tap Rank 1", "type Zoe", "frames 1");
        Assert.Equal("Zoe", TextOf("Rank 1/Player"));
        Assert.Equal("Zoe", Rank.GetName(0));

        // Clear returns to MainMenu with zero points in the top row and a zero high score.
        Run("tap Clear");
        FramesUntilScene("MainMenu");
        Assert.Equal(0, Rank.GetPoints(0));
        Assert.Equal(0, SaveHighestScore.getHighestScore(DragonsTypes.NormalDragon));
    }

    [Fact]
    public void ASignedInPlayerNamesTheRowAndTheRankingSceneOnlyShowsIt()
    {
        // With GAME_USER set, signing in on GameOver makes the next run's row carry that user
        // name.
        Environment.SetEnvironmentVariable("GAME_USER", "Ada");
        try
        {
            ToGameOver(50);
            Run("tap Game Center", "frames 1");
            Assert.True(GameCenter.loginSuccess);
            Run("tap Retry");
            FramesUntilScene("GamePlay");
            Die(100);
            Assert.Equal("Ada", TextOf("Rank 1/Player"));
            Assert.Equal("Ada", Rank.GetName(0));
        }
        finally
        {
            Environment.SetEnvironmentVariable("GAME_USER", null);
        }
        // In the Ranking scene, tapping and typing leaves the name unchanged and the row is not
        // yellow.
        Run("load Ranking", "frames 2", "tap Rank 1", "type Eve", "frames 1");
        Assert.Equal("Ada", TextOf("Rank 1/Player"));
        Assert.NotEqual(Color.yellow, At("Rank 1/Player").renderer.material.color);
    }

    [Fact]
    public void GameOverOffersTheShopUnlessTheWaterDragonIsBought()
    {
        ToGameOver(10);
        Assert.NotNull(GameObject.Find("Shop"));
        Assert.Null(GameObject.Find("More games"));
        Run("tap Shop");
        FramesUntilScene("Shop");
        Assert.Equal("Shop", Application.loadedLevelName);

        // After this call, GameOver drops Shop and offers More games.
        ThemeManager.buyWaterDragon(false);
        Run("load GameOver", "frames 2");
        Assert.Null(GameObject.Find("Shop"));
        Run("tap More games");
        FramesUntilScene("MoreGames");
        Assert.Equal("MoreGames", Application.loadedLevelName);
    }

    [Fact]
    public void TheMainMenuLogsTheInstallResetsTheScoreAndShowsAnAdByItsCount()
    {
        StartGame();
        // Points set before the menu loads are reset to 0 by the menu.
        Score.Set("Points", 7);
        FramesUntilScene("MainMenu");
        Frames(2);
        Assert.Equal(0, Score.Get());
        Assert.Null(GameObject.Find("Game Center"));
        // The first menu logs a fresh install and session 1, and its last interstitial call only
        // caches.
        Assert.Contains(PluginLog.Calls, c => c.EndsWith("Stats FreshInstall"));
        Assert.Contains(PluginLog.Calls, c => c.Contains("Stats NewSession 1"));
        Assert.Equal("[Chartboost] cacheInterstitial", PluginLog.Calls.Last(c => c.StartsWith("[Chartboost]") && c.Contains("Interstitial")).Trim());

        PluginLog.Calls.Clear();
        // Two more menu loads must log no install or session event, and an interstitial is then
        // shown.
        Run("load MainMenu", "frames 2", "load MainMenu", "frames 2");
        Assert.DoesNotContain(PluginLog.Calls, c => c.Contains("FreshInstall") || c.Contains("NewSession"));
        Assert.Contains(PluginLog.Calls, c => c.StartsWith("[Chartboost] showInterstitial"));

        PluginLog.Calls.Clear();
        // A review timestamp one minute in the past makes the menu ask for a review and show no
        // interstitial.
        PlayerPrefs.SetString("AskForReview_Timestamp", DateTime.Now.AddMinutes(-1).ToString());
        Run("load MainMenu", "frames 2");
        Assert.Contains(PluginLog.Calls, c => c.StartsWith("[Etcetera] askForReview"));
        Assert.DoesNotContain(PluginLog.Calls, c => c.Contains("Interstitial"));
    }

    [Fact]
    public void BootGoesFromSplashToTheMenuWithTheSavedOrientationAndEachScenesMusic()
    {
        // A saved Orientation of 1 must give upside-down portrait once the boot reaches the menu.
        PlayerPrefs.SetInt("Orientation", 1);
        string log = Logged(() =>
        {
            StartGame();
            Frames(15);
            Assert.Equal("Splash", Application.loadedLevelName);
            FramesUntilScene("MainMenu", 30);
        });
        Assert.Contains("<<<<BOOTSTRAP APP>>>>", log);
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Frames(1);
        Assert.Equal(ScreenOrientation.PortraitUpsideDown, Screen.orientation);
        var music = GameObject.Find("AudioManager").GetComponent<AudioSource>();
        Assert.Equal("menu", music.clip.name);
        Assert.True(music.isPlaying);

        Frames(30);
        Run("tap Play");
        FramesUntilScene("Opening");
        // Opening still holds after 150 frames and must hand over to GamePlay within 40 more,
        // where the music switches to gameplay.
        Frames(30 * 5);
        Assert.Equal("Opening", Application.loadedLevelName);
        FramesUntilScene("GamePlay", 40);
        Assert.Equal("GamePlay", Application.loadedLevelName);
        Frames(1);
        Assert.Equal("gameplay", music.clip.name);
    }
}
