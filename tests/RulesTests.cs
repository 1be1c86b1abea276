/*
 * Pins down, through xUnit facts, how the game's saved data behaves across the rank table,
 * per-dragon high scores, the water dragon purchase, options, PlayerPrefsX arrays, review prompt
 * timing, the server refresh schedule, mute flags and translated texts. Each fact drives the
 * static APIs and reads back through PlayerPrefs. PlayerPrefs, Screen and AudioSource come from
 * the engine the test host provides. Each fact sets up its own keys.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// The stored-data rules the jobs rest on: the rank table, the verified high scores, the water
/// dragon's purchase check, options, PlayerPrefsX, the review prompt timing, mute states and texts.
/// </summary>
public class RulesTests : TestGame
{
    [Fact]
    public void RankInsertsBelowTiesAndDropsThePastTenth()
    {
        // The first entry lands at 0, and 30 then goes above it. A second 20 returns 2, not 1, so
        // equal points are placed below the existing tie.
        Assert.Equal(0, Rank.Add("ann", 10));
        Assert.Equal(0, Rank.Add("bob", 30));
        Assert.Equal(1, Rank.Add("cid", 20));
        Assert.Equal(2, Rank.Add("dee", 20));
        Assert.Equal(new[] { "bob", "cid", "dee", "ann" }, new[] { Rank.GetName(0), Rank.GetName(1), Rank.GetName(2), Rank.GetName(3) });
        // This adds scores 9 down to 4, filling the table to exactly ten entries with 4 in the
        // last slot.
        for (int i = 0; i < 6; i++) Rank.Add("low" + i, 9 - i);
        // A 4 ties the tenth entry and would be placed below it, past the tenth slot, so it is
        // refused with -1.
        Assert.Equal(-1, Rank.Add("none", 4));
        // A 5 ties the 5 at index 8, goes in just below it at 9, and pushes the old tenth entry
        // out.
        Assert.Equal(9, Rank.Add("last", 5));
        Assert.Equal(5, Rank.GetPoints(9));
        // Reads outside 0 to 9 return empty defaults instead of throwing.
        Assert.Equal(string.Empty, Rank.GetName(10));
        Assert.Equal(0, Rank.GetPoints(-1));

        Rank.SetName(9, "renamed");
        Assert.Equal("renamed", Rank.GetName(9));
        // The overload that takes only points returns rank 0 for 100, and the name checked next is
        // the one set just before.
        Assert.Equal(0, Rank.Add(100));
        Assert.Equal("renamed", Rank.GetName(0));

        Rank.Clear();
        Assert.Equal(0, Rank.GetPoints(0));
        Assert.Equal(string.Empty, Rank.GetName(0));
    }

    [Fact]
    public void HighScoreIsKeptPerDragonAndATamperedValueReadsZero()
    {
        Assert.True(SaveHighestScore.setDragonHighscore(DragonsTypes.NormalDragon, 50));
        // Storing the same score again returns false, so true means the score beat the stored one.
        Assert.False(SaveHighestScore.setDragonHighscore(DragonsTypes.NormalDragon, 50));
        Assert.Equal(50, SaveHighestScore.getHighestScore(DragonsTypes.NormalDragon));
        Assert.Equal(0, SaveHighestScore.getHighestScore(DragonsTypes.WaterDragon));

        // A raw int written without the check data that setDragonHighscore keeps makes the read
        // return 0. Because of that, even a score of 1 counts as new.
        PlayerPrefs.SetInt("NormalDragonScore", 5000);
        Assert.Equal(0, SaveHighestScore.getHighestScore(DragonsTypes.NormalDragon));
        Assert.True(SaveHighestScore.setDragonHighscore(DragonsTypes.NormalDragon, 1));

        SaveHighestScore.clear();
        Assert.Equal(0, SaveHighestScore.getHighestScore(DragonsTypes.NormalDragon));
    }

    [Fact]
    public void WaterDragonIsUnpaidUntilBoughtAndTheSavedChoiceNeedsThePurchase()
    {
        Assert.False(ThemeManager.boughtWaterDragon());
        // The saved choice is ignored while the water dragon is unpaid, so the normal dragon and
        // the medieval theme are used.
        PlayerPrefs.SetInt("LastChosenDragon", 2);
        Assert.Equal(DragonsTypes.NormalDragon, ThemeManager.getCurrentDragon());
        Assert.Equal(Themes.Medieval, ThemeManager.getCurrentTheme());

        // A hash made on another device does not count as a purchase.
        PlayerPrefs.SetString("WaterDragonTheme", HashToPlayerPrefs.hashString("WaterDragonThemeother-device"));
        Assert.False(ThemeManager.boughtWaterDragon());

        ThemeManager.buyWaterDragon(false);
        Assert.True(ThemeManager.boughtWaterDragon());
        // Clearing the static _instance makes the next reads run without the instance that existed
        // before the purchase.
        SetStatic(typeof(ThemeManager), "_instance", null);
        Assert.Equal(DragonsTypes.WaterDragon, ThemeManager.getCurrentDragon());
        Assert.Equal(Themes.Oriental, ThemeManager.getCurrentTheme());
        // Toggling returns the dragon that is now current.
        Assert.Equal(DragonsTypes.NormalDragon, ThemeManager.toggleCurrentDragonAndTheme());
    }

    [Fact]
    public void MicStartsOffAndTogglesAndOrientationIsSavedWithTheScreen()
    {
        // The first read writes the MicEnabled key with false, so the key exists afterwards.
        Assert.False(Options.IsMicEnabled());
        Assert.True(PlayerPrefs.HasKey("MicEnabled"));
        Options.ToogleMicEnabled();
        Assert.True(Options.IsMicEnabled());

        Assert.False(Options.hasDefinedOrientation());
        // When no orientation is saved, Portrait is returned and stored, which is why the next
        // check sees it as defined.
        Assert.Equal(ScreenOrientation.Portrait, Options.getOrientation());
        Assert.True(Options.hasDefinedOrientation());
        Options.toggleOrientation();
        // Toggling both applies the new orientation to the screen and saves it.
        Assert.Equal(ScreenOrientation.PortraitUpsideDown, Screen.orientation);
        Assert.Equal(ScreenOrientation.PortraitUpsideDown, Options.getOrientation());
        Options.setOrientation(ScreenOrientation.LandscapeLeft);
        Assert.Equal(ScreenOrientation.PortraitUpsideDown, Options.getOrientation());
    }

    [Fact]
    public void PlayerPrefsXArraysComeBackAndDefaultsFillMissingKeys()
    {
        Assert.True(PlayerPrefsX.SetIntArray("ints", 1, -2, 3));
        Assert.Equal(new[] { 1, -2, 3 }, PlayerPrefsX.GetIntArray("ints"));
        PlayerPrefsX.SetFloatArray("floats", 0.5f, 2f);
        Assert.Equal(new[] { 0.5f, 2f }, PlayerPrefsX.GetFloatArray("floats"));
        PlayerPrefsX.SetBoolArray("bools", true, false);
        Assert.Equal(new[] { true, false }, PlayerPrefsX.GetBoolArray("bools"));
        // Strings with spaces and empty entries must keep their positions when read back.
        PlayerPrefsX.SetStringArray("strings", "a b", "", "c");
        Assert.Equal(new[] { "a b", "", "c" }, PlayerPrefsX.GetStringArray("strings"));
        PlayerPrefsX.SetVector3("vector", new Vector3(1, 2, 3));
        Assert.Equal(new Vector3(1, 2, 3), PlayerPrefsX.GetVector3("vector"));

        // An empty array is not stored and returns false.
        Assert.False(PlayerPrefsX.SetIntArray("empty"));
        // A missing int array reads as null, while a missing bool array below reads as empty.
        // Passing a value and a count builds a filled default instead.
        Assert.Null(PlayerPrefsX.GetIntArray("missing"));
        Assert.Equal(new[] { 7, 7 }, PlayerPrefsX.GetIntArray("missing", 7, 2));
        Assert.Equal(new[] { "x", "x", "x" }, PlayerPrefsX.GetStringArray("missing", "x", 3));
        Assert.Empty(PlayerPrefsX.GetBoolArray("missing"));
        Assert.Equal(Vector3.zero, PlayerPrefsX.GetVector3("missing"));
    }

    static AskForReview Review(bool locked)
    {
        var review = new GameObject("AskForReview").AddComponent<AskForReview>();
        review.minutesBeforePrompt = 60;
        review.minutesBetweenPrompt = 120;
        review.startLocked = locked;
        review.appStoreID_Games = review.appStoreID_Entertainment = review.appStoreID_Android = "store";
        // Stepping one frame lets the component initialise before the static calls use it.
        EngineHost.Step(1);
        return review;
    }

    [Fact]
    public void ReviewPromptWaitsForItsTimeAndThenForTheInterval()
    {
        Review(false);
        // Right after setup the prompt is not due yet.
        Assert.False(AskForReview.ShowPrompt());
        PlayerPrefs.SetString("AskForReview_Timestamp", DateTime.Now.AddMinutes(-1).ToString());
        Assert.True(AskForReview.ShowPrompt());
        Assert.False(AskForReview.ShowPrompt());
        // After the prompt shows, the timestamp moves past the 120-minute interval. The check
        // allows 10 minutes of slack.
        Assert.True(DateTime.Parse(PlayerPrefs.GetString("AskForReview_Timestamp")) > DateTime.Now.AddMinutes(110));
        // Unlock returns false when the prompt was never locked.
        Assert.False(AskForReview.Unlock());
    }

    [Fact]
    public void LockedReviewPromptShowsOnlyOnceUnlocked()
    {
        Review(true);
        PlayerPrefs.SetString("AskForReview_Timestamp", DateTime.Now.AddMinutes(-1).ToString());
        // A locked prompt stays hidden even when its time has passed.
        Assert.False(AskForReview.ShowPrompt());
        Assert.True(AskForReview.Unlock());
        Assert.False(AskForReview.ShowPrompt());
    }

    [Fact]
    public void TheServerIsDueUntilARefreshIsScheduledAndAgainOnceItPassed()
    {
        // With nothing scheduled the server counts as due, and a reset with no stored interval
        // keeps it due.
        Assert.True(Rank.ShouldRefreshServer());
        Rank.ResetTimeServerRefresh();
        Assert.True(Rank.ShouldRefreshServer());
        // A positive delay defers the refresh, and a negative one makes it due at once.
        Rank.SetTimeServerRefresh(1);
        Assert.False(Rank.ShouldRefreshServer());
        Rank.SetTimeServerRefresh(-1);
        Assert.True(Rank.ShouldRefreshServer());
        PlayerPrefs.SetFloat("TimeRefreshInterval", 2);
        Rank.ResetTimeServerRefresh();
        // A reset reschedules using the stored TimeRefreshInterval.
        Assert.False(Rank.ShouldRefreshServer());
    }

    [Fact]
    public void MuteOptionsSurviveARestartAndPauseMutingLeavesThem()
    {
        string file = System.IO.Path.GetTempFileName();
        try
        {
            // Pointing PlayerPrefs at a temp file lets Save, DeleteAll and re-pointing simulate a
            // restart.
            PlayerPrefs.HostPath = file;
            AudioManager.ToggleMuteSFX();
            AudioManager.MuteBGS();
            PlayerPrefs.Save();
            PlayerPrefs.DeleteAll();
            PlayerPrefs.HostPath = file;
            Assert.True(AudioManager.IsMuteSFX());
            Assert.True(AudioManager.IsMuteBGS());
            AudioManager.ToggleMuteSFX();
            Assert.False(AudioManager.IsMuteSFX());

            var source = new GameObject("sound").AddComponent<AudioSource>();
            // That is 8000 silent mono samples at 8000 Hz, so a one-second clip.
            source.clip = AudioClip.FromSamples("beep", new float[8000], 8000, 1);
            // Mute silences playback without changing the saved SFX option.
            AudioManager.Mute();
            AudioManager.PlaySFX(source);
            Assert.False(source.isPlaying);
            Assert.False(AudioManager.IsMuteSFX());
            AudioManager.Unmute();
            AudioManager.PlaySFX(source);
            Assert.True(source.isPlaying);
        }
        finally
        {
            System.IO.File.Delete(file);
        }
    }

    [Fact]
    public void TextsComeFromTheLoadedTableOrFallBackToTheKey()
    {
        TextManager.LoadLanguage("Portuguese");
        Assert.Equal("Música LIGADA", TextManager.GetText("Music ON"));
        // Keys hold a literal backslash-n, and the returned text has real line breaks.
        Assert.Equal("Excelente!\nAgora prepare-se\npara atacar!", TextManager.GetText("Excellent!\\nNow prepare to\\nAttack!"));
        // An unknown key falls back to itself, with its escapes still converted.
        Assert.Equal("no such\ntext", TextManager.GetText("no such\\ntext"));
        TextManager.setDebug(true);
        // With debug on, a missing key is logged.
        Assert.Contains("no such", Logged(() => TextManager.GetText("no such")));
        TextManager.setDebug(false);
        TextManager.LoadLanguage("English");
        Assert.Equal("Music ON", TextManager.GetText("Music ON"));
    }
}
