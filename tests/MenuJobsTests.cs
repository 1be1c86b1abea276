/*
 * Drives the game from its start through scripted commands and checks each menu job by reading
 * labels, materials, saved preferences, logged plugin calls and drawn GUI items. Every test begins
 * with StartGame, either directly or through ToMainMenu. Tests that need the web service run
 * inside WithServer, which points the game at Port and always clears the port setting and stops
 * StandInServer afterwards. Within a test, the frames waited between commands give scene loads,
 * tweens and web replies time to finish before the asserts read their results.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The menus' jobs and the services around them, from the start: options, languages, taps,
/// transitions, the menu picture, the shop, links, feedback, gift, survey, exit, Game Center, the
/// ad and analytics samples, the remote config and the web text.
/// </summary>
public class MenuJobsTests : TestGame
{
    /// <summary>
    /// WithServer passes this port to the game, and the config test restarts StandInServer on the
    /// same port, so both must keep this value.
    /// </summary>
    const int Port = 18431;

    /// <summary>
    /// Waits 30 frames after MainMenu loads because the transition test shows the Play button is
    /// still far left two frames in and reaches x 0 only by about 30 frames, so earlier taps or
    /// reads would catch buttons still sliding.
    /// </summary>
    static void ToMainMenu()
    {
        StartGame();
        FramesUntilScene("MainMenu");
        Frames(30);
    }

    /// <summary>
    /// The finally block runs even when an assertion inside action throws, so a failed test leaves
    /// no port variable and no running server behind.
    /// </summary>
    static void WithServer(Action action)
    {
        Environment.SetEnvironmentVariable("GAME_SERVER_PORT", Port.ToString());
        try { action(); }
        finally
        {
            Environment.SetEnvironmentVariable("GAME_SERVER_PORT", null);
            StandInServer.Stop();
        }
    }

    [Fact]
    public void OptionsAreShownOnTheirLabelsAndKeptAfterARestart()
    {
        // The options are written to a temporary preferences file, so they outlive
        // EngineHost.Reset and PlayerPrefs.DeleteAll below.
        string file = System.IO.Path.GetTempFileName();
        try
        {
            PlayerPrefs.HostPath = file;
            ToMainMenu();
            // Each tap flips one option away from its start state, and the asserts that follow
            // expect the off or alternate text for each one.
            Run("tap Music", "tap Sfx", "tap Mic", "tap Orientation");
            Assert.Equal("Music OFF", TextOf("Music/Label"));
            Assert.Equal("Sfx OFF", TextOf("Sfx/Label"));
            Assert.Equal("Touch and Blow", TextOf("Mic/Label"));
            Assert.Equal("Upside Down", TextOf("Orientation/Label"));
            Assert.Equal("For devices with bottom\nmicrophone.", TextOf("OrientationHelp"));
            Assert.Equal(ScreenOrientation.PortraitUpsideDown, Screen.orientation);
            Assert.True(GameObject.Find("AudioManager").GetComponent<AudioSource>().mute);
            Run("quit");

            // Resetting the engine, wiping in-memory prefs and forcing Portrait before pointing
            // back at the same file means the upside-down orientation and OFF labels seen after
            // the restart can only come from that file.
            EngineHost.Reset();
            PlayerPrefs.DeleteAll();
            PlayerPrefs.HostPath = file;
            Screen.orientation = ScreenOrientation.Portrait;
            ToMainMenu();
            Assert.Equal("Music OFF", TextOf("Music/Label"));
            Assert.Equal("Sfx OFF", TextOf("Sfx/Label"));
            Assert.Equal("Touch and Blow", TextOf("Mic/Label"));
            Assert.Equal(ScreenOrientation.PortraitUpsideDown, Screen.orientation);
            // A tap after the reload still toggles Music back to ON, so loaded values and the
            // toggle stay in step.
            Run("tap Music");
            Assert.Equal("Music ON", TextOf("Music/Label"));
        }
        finally
        {
            // The host path is cleared before the file is deleted so later tests stop writing
            // preferences there.
            PlayerPrefs.HostPath = null;
            System.IO.File.Delete(file);
        }
    }

    /// <summary>
    /// French gets the English texts, so any language other than Portuguese is expected to fall
    /// back to English.
    /// </summary>
    [Theory]
    [InlineData("Portuguese", "Jogar", "Incline para voar\nToque na tela\npara soltar fogo!")]
    [InlineData("French", "Play", "Tilt to fly\nTouch the screen\nto fire!")]
    public void TheSystemLanguagePicksTheTextsAndPictures(string language, string play, string hint)
    {
        // The variable is read while the game boots, so it is cleared right after ToMainMenu, and
        // the labels already chosen must stay.
        Environment.SetEnvironmentVariable("GAME_LANGUAGE", language);
        try { ToMainMenu(); }
        finally { Environment.SetEnvironmentVariable("GAME_LANGUAGE", null); }
        Assert.Equal(play, TextOf("Play/Label"));
        // A GUIText created after boot, with TextLang added to it, must be translated within one
        // frame and without an exception appearing in the log.
        var label = new GameObject("GUI label").AddComponent<GUIText>();
        label.text = "Play";
        label.gameObject.AddComponent<TextLang>();
        Assert.DoesNotContain("Exception", Logged("frames 1"));
        Assert.Equal(play, label.text);
        // The Portuguese picture is the 4x4 placeholder in Resources/Languages/Portuguese.
        Texture logo = GameObject.Find("Logo").renderer.material.mainTexture;
        // The logo is told apart only by its width, so any non-Portuguese logo must not be 4
        // pixels wide.
        Assert.Equal(language == "Portuguese", logo.width == 4);
        // NeedHelp is set to false before GamePlay is loaded directly, here and in the back-key
        // test.
        FirstOpenDetector.NeedHelp = false;
        Run("load GamePlay", "frames 2");
        Assert.Equal(hint, TextOf("Message"));
        Assert.Equal(language == "Portuguese" ? "Escudo" : "Shield", TextManager.GetText("Shield"));
        Run("load GameOver", "frames 2");
        Assert.Equal(language == "Portuguese" ? "Jogar de novo" : "Retry", TextOf("Retry/Label"));
    }

    [Fact]
    public void TapsReachTheButtonUnderTheFingerAndItsReactions()
    {
        ToMainMenu();
        Material label = At("Feedback/Label").renderer.material;
        Color original = label.color;
        // Clearing the log makes sure the email composer call asserted below comes from this
        // press.
        PluginLog.Calls.Clear();
        // Pressing on Feedback tints its label and plays the tap clip on the second AudioSource of
        // AudioManager.
        Run(MouseOn("Feedback"), "down", "frames 1");
        Assert.Equal(0.6627451f, label.color.r, 4);
        Assert.Equal("tap", GameObject.Find("AudioManager").GetComponents<AudioSource>()[1].clip.name);
        // Sliding the held finger onto Exit restores the Feedback colour. The email composer call
        // is then expected to be logged already, while the exit alert appears only once the finger
        // is released over Exit.
        Run(MouseOn("Exit"), "frames 1");
        Assert.Equal(original, label.color);
        // The message body must end with the operating system and device model, separated by a
        // newline.
        Assert.Contains(PluginLog.Calls, c => c.StartsWith("[Etcetera] showEmailComposer feedback@studio.example Feedback - ")
            && c.Contains(": Leave your comment here:") && c.EndsWith(SystemInfo.operatingSystem + "\n" + SystemInfo.deviceModel));
        Assert.DoesNotContain(PluginLog.Calls, c => c.Contains("Do You want exit?"));
        Run("up", "frames 1");
        Assert.Contains(PluginLog.Calls, c => c.Contains("showAlert Notification: Do You want exit?"));

        // The tapped Website button turns gray, and 20 frames later it must be white again.
        Run("load MoreGames", "frames 2", "tap Website");
        var website = GameObject.Find("Website").renderer.material;
        Assert.Equal(Color.gray, website.color);
        Frames(20);
        Assert.Equal(Color.white, website.color);
    }

    [Fact]
    public void ATransitionPlaysTheLeaveTweensThenLoadsTheScene()
    {
        StartGame();
        FramesUntilScene("MainMenu");
        Frames(2);
        Transform play = GameObject.Find("Play").transform;
        // Two frames after the menu loads, Play is still off to the left at x below -4.
        Assert.True(play.position.x < -4);
        Frames(30);
        Assert.Equal(0, play.position.x, 2);
        // Twenty frames after Ranking is tapped, Play has slid back out while the scene is still
        // MainMenu, so the leave tweens play before the load starts.
        Run("tap Ranking", "frames 20");
        Assert.True(play.position.x < -3);
        Assert.Equal("MainMenu", Application.loadedLevelName);
        FramesUntilScene("Ranking", 40);
        Assert.Equal("Ranking", Application.loadedLevelName);
        // An empty scene name sends the game back to Splash.
        TransitionManager.GoToScene(string.Empty);
        FramesUntilScene("Splash", 60);
        Assert.Equal("Splash", Application.loadedLevelName);
    }

    [Fact]
    public void TheMenuPictureShowsTheChosenDragon()
    {
        ToMainMenu();
        // At start the normal dragon picture is opaque, the water one is invisible, and the normal
        // flame is emitting.
        Assert.Equal(1, GameObject.Find("NormalDragonPicture").renderer.material.color.a, 2);
        Assert.Equal(0, GameObject.Find("WaterDragonPicture").renderer.material.color.a, 2);
        Assert.True(Find<MenuBGDragonImage>().MenuNormalDragonFlame.emit);

        // After buying and switching dragons, the private _instance field is cleared so the
        // reloaded menu does not reuse the old ThemeManager instance.
        ThemeManager.buyWaterDragon(true);
        ThemeManager.toggleCurrentDragonAndTheme();
        SetStatic(typeof(ThemeManager), "_instance", null);
        Run("load MainMenu", "frames 40");
        Assert.Equal(0, GameObject.Find("NormalDragonPicture").renderer.material.color.a, 2);
        Assert.True(Find<MenuBGDragonImage>().MenuWaterDragonFlameSmoke.emit);
    }

    [Fact]
    public void TheWaterDragonPurchaseIsAnsweredUnpaidAndTheShopShowsItsBanner()
    {
        StartGame();
        Frames(2);
        // The purchase request is logged as not paid and leaves the water dragon unbought.
        StoreKitBindingZalvedor.purchaseProduct("water_dragon", 1);
        Assert.Contains(PluginLog.Calls, c => c == "[GoogleIAB] purchaseProduct water_dragon (not paid)");
        Assert.False(ThemeManager.boughtWaterDragon());

        Run("load Shop", "frames 2");
        Assert.Equal("google play banner", GameObject.Find("StoreBanner").renderer.material.mainTexture.name);
        // The shop has no Restore button, yet calling restorePurchases directly must still leave
        // the dragon unbought.
        Assert.Null(GameObject.Find("Restore"));
        Find<ShopController>().restorePurchases();
        Assert.False(ThemeManager.boughtWaterDragon());
    }

    [Fact]
    public void MoreGamesAndStoreLinksOpenOnlineAndWarnOffline()
    {
        ToMainMenu();
        // While offline, More apps shows NoInternet, and tapping NoInternet removes it again.
        Run("offline", "tap More apps", "frames 1");
        Assert.True(GameObject.Find("NoInternet").activeSelf);
        Run("tap NoInternet", "frames 1");
        Assert.Null(GameObject.Find("NoInternet"));
        // While online, the same tap logs the more-apps call and the More apps object disappears.
        Run("online", "tap More apps", "frames 1");
        Assert.Contains(PluginLog.Calls, c => c == "[Chartboost] showMoreApps None");
        Assert.Null(GameObject.Find("More apps"));

        Run("load MoreGames", "frames 2");
        Assert.Contains("OpenURL: market://details?id=com.example.othergame", Logged("tap Store page"));
        Assert.Contains("OpenURL: http://www.studio.example/", Logged("tap Website"));
        Assert.Contains("OpenURL: https://market.android.com/", Logged("tap Partner game"));
        // When offline, a store link opens no URL and shows NoInternet instead.
        Run("offline");
        Assert.DoesNotContain("OpenURL", Logged("tap Store page"));
        Assert.True(GameObject.Find("NoInternet").activeSelf);
    }

    [Fact]
    public void TheGiftButtonStaysOnceTheServerAnsweredWithDataUntilTheNextRefreshIsDue()
    {
        WithServer(() =>
        {
            ToMainMenu();
            // The Gift button is missing on the first menu even though the server connected and
            // returned data.
            Assert.Null(GameObject.Find("Gift"));
            Assert.True(ZalvedorServerManager.isConnected && ZalvedorServerManager.hasData);
            // TimeRefresh is saved as a string about a day ahead: between 23.9 hours (23 h 54 min)
            // and 24 hours after the assert runs.
            Assert.InRange(DateTime.Parse(PlayerPrefs.GetString("TimeRefresh")), DateTime.Now.AddHours(23.9), DateTime.Now.AddHours(24));
            // Gift appears only from the next menu load, and tapping it logs ClickGift.
            Run("load MainMenu", "frames 2");
            Run("tap Gift");
            Assert.Contains(PluginLog.Calls, c => c == "[Flurry] logEvent ClickGift");
            // Once the connection flag is dropped, the next menu load hides Gift and the flag
            // stays false.
            ZalvedorServerManager.isConnected = false;
            Run("load MainMenu", "frames 2");
            Assert.Null(GameObject.Find("Gift"));
            Assert.False(ZalvedorServerManager.isConnected);
        });
    }

    [Fact]
    public void ASurveyAnswerIsLoggedAndItsButtonThenStaysAway()
    {
        ToMainMenu();
        Run("tap Survey");
        FramesUntilScene("Survey");
        Frames(2);
        Run("tap Yes");
        // The Yes answer is logged as a Survey Like event with the value 1.
        Assert.Contains(PluginLog.Calls, c => c == "[GoogleAnalytics] logEvent Survey Survey Like Yes 1");
        FramesUntilScene("MainMenu");
        Frames(2);
        // Back in the menu, the Survey button is gone after it has been answered.
        Assert.Null(GameObject.Find("Survey"));
    }

    [Fact]
    public void TheBackKeyAsksToExitInTheMenuQuitsOnYesAndReturnsToTheMenuElsewhere()
    {
        ToMainMenu();
        Run("key Escape 1");
        Assert.Contains(PluginLog.Calls, c => c.Contains("showAlert Notification: Do You want exit? [Yes|No]"));
        // openExitAlert is 1 while the exit alert is open and returns to 0 after No.
        Assert.Equal(1, PlayerPrefs.GetInt("openExitAlert"));
        Run("answer No", "frames 1");
        Assert.Equal(0, PlayerPrefs.GetInt("openExitAlert"));
        Assert.False(EngineHost.QuitRequested);
        Run("key Escape 1", "answer Yes");
        Assert.True(EngineHost.QuitRequested);
        // The back key returns to MainMenu from Ranking but leaves GamePlay where it is.
        Run("load Ranking", "frames 2", "key Escape 1", "frames 1");
        Assert.Equal("MainMenu", Application.loadedLevelName);
        FirstOpenDetector.NeedHelp = false;
        Run("load GamePlay", "frames 2", "key Escape 1", "frames 1");
        Assert.Equal("GamePlay", Application.loadedLevelName);
    }

    [Fact]
    public void GameCenterSignsInOnlyWithAUserReportsTheHighScoresThenShowsTheLeaderboard()
    {
        StartGame();
        // A normal-dragon high score of 65 is stored before anyone signs in.
        SaveHighestScore.setDragonHighscore(DragonsTypes.NormalDragon, 65);
        Run("frames 2", "load GameOver", "frames 2");
        // With no host user, the tap reports nothing and login stays false.
        Assert.DoesNotContain("ReportScore", Logged("tap Game Center"));
        Assert.False(GameCenter.loginSuccess);
        Social.HostUserName = "Ada";
        // Once a user name exists, one tap signs in and reports both dragons' bests, with the
        // water dragon at 0. A further tap shows the leaderboard.
        string reported = Logged("tap Game Center");
        Assert.Contains("Social: ReportScore normaldragon 65 (best 65)", reported);
        Assert.Contains("Social: ReportScore waterdragon 0 (best 0)", reported);
        Assert.Contains("Successfully reported score on normaldragon", reported);
        Assert.True(GameCenter.loginSuccess);
        Assert.Equal("Ada", GameCenter.userLogin);
        Assert.Contains("Social: ShowLeaderboardUI", Logged("tap Game Center"));
    }

    [Fact]
    public void TheAdSamplesLoadShowReportAvailabilityAndCallTheGamesListeners()
    {
        StartGame();
        Frames(2);
        Assert.Contains(PluginLog.Calls, c => c == "[Flurry] onStartSession FLURRY_ANDROID_KEY");
        Assert.Contains(PluginLog.Calls, c => c == "[AdColony] Configure ADCOLONY_APP_ID ADCOLONY_ZONE");

        Run("load AdColony", "frames 2");
        // The Video button's texture follows ad availability and must switch to the not-available
        // picture once offline.
        Assert.Equal("video available", GameObject.Find("Video").renderer.material.mainTexture.name);
        string shown = Logged("tap Video");
        Assert.Contains("VideoStarted", shown);
        Assert.Contains("VideoFinished", shown);
        Assert.Contains(PluginLog.Calls, c => c == "[AdColony] Configure YOUR_ADCOLONY_APP_ID YOUR_ADCOLONY_ZONE_ID");
        Assert.Contains(PluginLog.Calls, c => c == "[AdColony] ShowVideoAd YOUR_ADCOLONY_ZONE_ID");
        Run("offline", "frames 1");
        Assert.Equal("video not available", GameObject.Find("Video").renderer.material.mainTexture.name);

        Run("load Banners", "frames 2");
        Assert.Contains(PluginLog.Calls, c => c == "[AdWhirl] init ADWHIRL_ANDROID_ID");
        // The banner is expected to be created at 160,910.
        Assert.Contains(PluginLog.Calls, c => c == "[AdWhirl] createBanner 160,910");

        Run("online", "load AdMob", "frames 2");
        Assert.NotNull(GameObject.Find("Show"));
        // On AdMob, only Show exists at first. Showing the ad brings up Request, and requesting
        // brings Show back.
        Assert.Null(GameObject.Find("Request"));
        Run("tap Show");
        Assert.Contains(PluginLog.Calls, c => c.StartsWith("[AdMob] Show"));
        Assert.NotNull(GameObject.Find("Request"));
        Run("tap Request");
        Assert.NotNull(GameObject.Find("Show"));

        Run("load ChartBoost", "frames 2");
        // The drawn button text carries its rectangle between brackets as x,y,…; the tap lands 5
        // pixels inside its top-left corner. GUI y counts from the top, so it becomes
        // Screen.height - y - 5. For example, [10,20,…] with a height of 960 taps 15 940.
        string button = GUI.HostDrawn.First(d => d.EndsWith(" Show More Apps"));
        string[] rect = button.Substring(button.IndexOf('[') + 1, button.IndexOf(']') - button.IndexOf('[') - 1).Split(',');
        Run("tap " + (float.Parse(rect[0]) + 5) + " " + (Screen.height - float.Parse(rect[1]) - 5));
        Assert.Equal("[Chartboost] showMoreApps", PluginLog.Calls.Last());
    }

    static void ReadConfig()
    {
        // Taps the fixed point 60 925 on InternetConfig, then waits two frames for the reply.
        Run("load InternetConfig", "frames 2", "tap 60 925", "frames 2");
    }

    [Fact]
    public void ReadConfigShowsTheDecryptedConfigAndNothingForAWrongCode()
    {
        WithServer(() =>
        {
            StartGame();
            ReadConfig();
            // A drawn Box must show the decrypted newsText entry.
            Assert.Contains(GUI.HostDrawn, d => d.StartsWith("Box") && d.Contains("newsText=A new theme is coming soon"));

            string folder = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "server");
            // The server is restarted with the same password but a different salt, using the
            // config file and folder beside the test binaries. The read must then log 403 and draw
            // no newsText.
            StandInServer.Start(Port, Scenes.ConfigPassword, "another salt", System.IO.Path.Combine(folder, "config.txt"), folder);
            Assert.Contains("403", Logged("tap 60 925", "frames 2"));
            Assert.DoesNotContain(GUI.HostDrawn, d => d.Contains("newsText"));
        });
    }

    [Fact]
    public void WebTextShowsTheFetchedTextOrErrorWhenTheServerIsDown()
    {
        WithServer(() =>
        {
            StartGame();
            Run("load WWWText", "frames 2");
            // The fetched text keeps its trailing newline. Once the server is stopped, a reload
            // shows Error!.
            Assert.Equal("Hello from the web!\n", TextOf("WWWText"));
            StandInServer.Stop();
            Run("load WWWText", "frames 2");
            Assert.Equal("Error!", TextOf("WWWText"));
        });
    }
}
