/*
 * Registers every scene builder with EngineHost under the name other scenes use to load it. Before
 * that it sets the physics layer matrix, and after it builds the shared prefabs that the builders
 * read. Menu scenes are composed from small helpers: TextButton gives a translated label,
 * MenuButton adds a tap sound and a slide-in, and NoInternetWarning makes a hidden message that
 * callers keep by reference. Scene names passed to SceneButton, GoToMainMenu and the choice
 * components must match the registered strings exactly.
 */
using UnityEngine;

/// <summary>
/// The scenes in build order, each made as its scene file would hold it. Layer numbers come from
/// LayerMask.NameToLayer as the game asks for them.
/// </summary>
public static partial class Scenes
{
    public static void Register()
    {
        EngineHost.ClearScenes();
        Layers();
        // These strings are the names SceneButton, nextScene and the choice components pass; for
        // example, GameOver's Retry loads GamePlay.
        EngineHost.RegisterScene("Splash", Splash);
        EngineHost.RegisterScene("MainMenu", MainMenu);
        EngineHost.RegisterScene("Opening", Opening);
        EngineHost.RegisterScene("GamePlay", GamePlay);
        EngineHost.RegisterScene("GameOver", GameOver);
        EngineHost.RegisterScene("Ranking", Ranking);
        EngineHost.RegisterScene("Shop", Shop);
        EngineHost.RegisterScene("MoreGames", MoreGames);
        EngineHost.RegisterScene("Survey", Survey);
        EngineHost.RegisterScene("InternetConfig", InternetConfigSample);
        EngineHost.RegisterScene("WWWText", WWWText);
        EngineHost.RegisterScene("AdMob", AdMob);
        EngineHost.RegisterScene("AdColony", AdColonySample);
        EngineHost.RegisterScene("Banners", Banners);
        EngineHost.RegisterScene("ChartBoost", ChartBoost);
        // Runs after registration. Splash and GamePlay read the fields it fills, so it must finish
        // before either scene is built.
        MakePrefabs();
    }

    /// <summary>
    /// The layer matrix: fire passes the dragon and its shield, the shield passes the buildings,
    /// and the power-ups meet only the dragon.
    /// </summary>
    static void Layers()
    {
        int fire = LayerMask.NameToLayer("Fire"), blueFire = LayerMask.NameToLayer("BlueFire");
        int dragon = LayerMask.NameToLayer("Dragon"), shield = LayerMask.NameToLayer("Shield");
        int building = LayerMask.NameToLayer("Building"), powerup = LayerMask.NameToLayer("Powerup");
        // Both flame layers ignore the dragon and the shield, so fire never collides with either.
        foreach (int flame in new[] { fire, blueFire })
        {
            Physics.IgnoreLayerCollision(flame, dragon, true);
            Physics.IgnoreLayerCollision(flame, shield, true);
        }
        Physics.IgnoreLayerCollision(shield, building, true);
        // Visits every layer from 0 to 31. The third argument is true for all but the dragon, so
        // power-ups pass through buildings, projectiles and each other, yet still meet the dragon.
        for (int layer = 0; layer < 32; layer++)
            Physics.IgnoreLayerCollision(powerup, layer, layer != dragon);
        LayerMask.NameToLayer("Button");
    }

    /// <summary>
    /// Filled by MakePrefabs and handed to Splash's GoToMainMenu.
    /// </summary>
    static GameObject adMobPrefab;

    static void MakePrefabs()
    {
        adMobPrefab = Build.Asset("AdMob");
        adMobPrefab.AddComponent<AdMobStarter>();
        adMobPrefab.AddComponent<AdMobListener>();
        GamePlayPrefabs();
    }

    static void Splash()
    {
        Build.MainCamera();
        var go = Build.Obj("Splash");
        var platform = Build.Obj("PlataformManager").AddComponent<PlataformManager>();
        platform.selectedPlataform = PlataformTarget.ANDROID;
        platform.selectedCategory = Category.Games;
        go.AddComponent<BootStrap>();
        go.AddComponent<LoaderSetInitialOrientation>();
        var language = go.AddComponent<AutoLanguage>();
        language.defaultLang = SystemLanguage.English;
        language.AdicionalLanguages = new[] { SystemLanguage.Portuguese };
        language.useSystemLang = true;
        var flurry = go.AddComponent<FlurryManagerZalvedor>();
        flurry.apiKeyAndroid = "FLURRY_ANDROID_KEY";
        var chartBoost = go.AddComponent<ChartBoostStarter>();
        chartBoost.MainMenuIntervalCount = 3;
        chartBoost.MainMenuIntervalTimer = 300;
        chartBoost.OtherMenusIntervalCount = 3;
        chartBoost.OtherMenusIntervalTimer = 300;
        go.AddComponent<ChartBoostManagerZalvedor>();
        go.AddComponent<EtceteraManagerZalvedor>();
        go.AddComponent<ShopManagerZalvedor>();
        var review = Build.Obj("AskForReview").AddComponent<AskForReview>();
        // In minutes: 60 * 24 = 1440, one day before the first prompt, and 60 * 24 * 3 = 4320,
        // three days between prompts.
        review.minutesBeforePrompt = 60 * 24;
        review.minutesBetweenPrompt = 60 * 24 * 3;
        review.appStoreID_Games = review.appStoreID_Entertainment = "123456789";
        review.appStoreID_Android = "market://details?id=com.example.dragongame";
        // This exact name is what AdColonySample later looks up with GameObject.Find.
        var adColony = Build.Obj("AdColony");
        var starter = adColony.AddComponent<AdColonyStarter>();
        starter.appVersion = "1.0";
        starter.appIdAndroid = "ADCOLONY_APP_ID";
        starter.zoneStringAndroid = "ADCOLONY_ZONE";
        adColony.AddComponent<AdColonyListener>();
        Build.Obj("Back key").AddComponent<Exit>();
        // Splash names MainMenu twice, once through GoToMainMenu and once through the splash
        // behaviour's nextScene.
        var toMenu = go.AddComponent<GoToMainMenu>();
        toMenu.AdmobAdapterPrefab = adMobPrefab.transform;
        toMenu.SceneName = "MainMenu";
        go.AddComponent<QualityManager>();
        go.AddComponent<SpashBehaviour>().nextScene = "MainMenu";
    }

    /// <summary>
    /// Slides a menu element in from the left on enter and back out on leave.
    /// </summary>
    static void Animated(GameObject go)
    {
        var element = go.AddComponent<AnimatedElement>();
        element.enterAnimateMoveEnabled = true;
        element.enterAnimateMoveRelative = true;
        // The start is relative: the element begins 6 to the left of its place, eases in over 0.5
        // with easeOutExpo, and leaveRevertEnter plays that move back when it leaves.
        element.enterMoveFromPosition = new Vector3(-6, 0, 0);
        element.enterMoveEndTime = 0.5f;
        element.enterMoveEase = iTween.EaseType.easeOutExpo;
        element.leaveRevertEnter = true;
    }

    /// <summary>
    /// A button whose label is looked up in the language's texts.
    /// </summary>
    static GameObject TextButton(string name, float x, float y, string label = null)
    {
        var button = Build.Button(name, x, y, label);
        // The label is the button's first child; it gets a language text changer that colors it
        // white.
        button.transform.GetChild(0).gameObject.AddComponent<i18nChangeTextMesh>().text_color = Color.white;
        return button;
    }

    static GameObject MenuButton(string name, float x, float y, string label = null)
    {
        var button = TextButton(name, x, y, label);
        // Adds the tap sound and the slide-in, which plain TextButtons lack.
        button.AddComponent<ButtonSound>().sound = Build.Clip("tap");
        Animated(button);
        return button;
    }

    static NoInternetWarningButton NoInternetWarning()
    {
        var warning = Build.Button("NoInternet", 0, -4.3f, "No internet connection");
        warning.transform.GetChild(0).gameObject.AddComponent<TextLang>();
        var component = warning.AddComponent<NoInternetWarningButton>();
        // Hidden together with its children. The component is returned because GameObject.Find
        // cannot find an inactive object later.
        warning.SetActiveRecursively(false);
        return component;
    }

    static void MainMenu()
    {
        Build.MainCamera();
        var menu = Build.Obj("MainMenu");
        menu.AddComponent<BGSBehaviour>().clipName = "menu";
        var pictures = menu.AddComponent<MenuBGDragonImage>();
        pictures.MenuBGNormalDragon = Build.Obj("NormalDragonPicture", null, 0, 0, 5);
        pictures.MenuBGNormalDragon.Look();
        pictures.MenuBGWaterDragon = Build.Obj("WaterDragonPicture", null, 0, 0, 5);
        pictures.MenuBGWaterDragon.Look();
        pictures.MenuNormalDragonFlame = Build.Obj("NormalDragonFlame").AddComponent<ParticleEmitter>();
        pictures.MenuWaterDragonFlame = Build.Obj("WaterDragonFlame").AddComponent<ParticleEmitter>();
        pictures.MenuWaterDragonFlameSmoke = Build.Obj("WaterDragonSmoke").AddComponent<ParticleEmitter>();
        Build.Obj("Title", null, 0, 4.3f).Text("Main Menu").gameObject.AddComponent<TextLang>();
        var logo = Build.Obj("Logo", null, 0, 3.6f);
        logo.Look("logo").gameObject.AddComponent<TextureLang>();

        // Play leads to Opening, not straight to GamePlay, and records PlayTapped.
        MenuButton("Play", 0, 2.8f).SceneButton<SurveyButton>("MainMenu", "Opening").answeredPrefsKey = "PlayTapped";
        MenuButton("Music", -1.3f, 2).AddComponent<MusicButton>();
        MenuButton("Sfx", 1.3f, 2).AddComponent<SfxButton>();
        MenuButton("Mic", -1.3f, 1.2f).AddComponent<MicButton>();
        var orientation = MenuButton("Orientation", 1.3f, 1.2f).AddComponent<OrientationButton>();
        orientation.OrientationHelpText = Build.Obj("OrientationHelp", null, 1.3f, 0.7f).Text("");
        var warning = NoInternetWarning();
        var moreApps = MenuButton("More apps", -1.3f, 0.2f);
        moreApps.AddComponent<ChartBoostShowMoreGames>().NoInternetAccessMessage = warning;
        // Sender points this button at itself with ButtonTapped, where most buttons point at
        // another object.
        moreApps.Sender(moreApps, "ButtonTapped");
        var moreGames = MenuButton("More games", 1.3f, 0.2f);
        moreGames.AddComponent<MainMenuMoreGamesBehavior>().MoreGamesSceneName = "MoreGames";
        moreGames.Sender(moreGames, "ButtonTapped");
        MenuButton("Ranking", -1.3f, -0.6f).SceneButton<SurveyButton>("MainMenu", "Ranking").answeredPrefsKey = "RankingTapped";
        MenuButton("Feedback", 1.3f, -0.6f).AddComponent<ButtonFeedbackBehaviour>();
        MenuButton("Gift", -1.3f, -1.4f).AddComponent<ButtonGiftBehaviour>();
        MenuButton("Exit", 1.3f, -1.4f).AddComponent<ButtonExit>();
        var survey = MenuButton("Survey", 0, -2.2f);
        survey.SceneButton<SurveyButton>("MainMenu", "Survey").answeredPrefsKey = "SurveyOpened";
        // Depends on SurveyAnswered, the key both survey answers set.
        survey.AddComponent<PrefDependent>().key = "SurveyAnswered";
        var gameCenter = MenuButton("Game Center", 0, -3);
        menu.AddComponent<MainMenu>().GameCenterButton = gameCenter;
    }

    static void Opening()
    {
        Build.MainCamera();
        var cinematic = Build.Obj("Cinematic");
        var animation = cinematic.AddComponent<Animation>();
        // Skip sends Complete to the cinematic, the same name passed to the intro clip's builder.
        animation.clip = Build.Anim("intro", 6, "Complete");
        animation.AddClip(animation.clip, "intro");
        animation.playAutomatically = true;
        cinematic.AddComponent<Cinematic>();
        TextButton("Skip", 0, -4).Sender(cinematic, "Complete");
    }

    /// <summary>
    /// Ten rows of the saved ranking, the new entry editable where the scene allows it.
    /// </summary>
    static void RankRows(bool editable)
    {
        for (int i = 0; i < 10; i++)
        {
            // Rows step down 0.6 from y 3: Rank 1 sits at 3 and Rank 10 at 3 - 9 * 0.6 = -2.4.
            // position is zero-based, while the name is one-based.
            var row = Build.Obj("Rank " + (i + 1), null, 0, 3 - i * 0.6f);
            row.Box(5, 0.5f, 0.2f);
            var item = row.AddComponent<RankItem>();
            item.position = i;
            item.editable = editable;
            item.number = Build.Obj("Number", row, -2.2f).Text("");
            item.player = Build.Obj("Player", row, -1).Text("");
            item.points = Build.Obj("Points", row, 2).Text("");
            // The background sits 0.1 behind the row's texts.
            item.bg = Build.Obj("Background", row, 0, 0, 0.1f).transform;
            item.bg.gameObject.Look();
            item.currentColor = Color.yellow;
            item.currentBgColor = new Color(0.2f, 0.2f, 0.2f, 1);
        }
        // A single Ranking object is added after all ten rows exist.
        Build.Obj("Ranking").AddComponent<Ranking>();
    }

    static void GameOver()
    {
        Build.MainCamera();
        Build.Obj("GameOver").AddComponent<GameOver>();
        RankRows(true);
        TextButton("Clear", -1.3f, -3.2f, "Clear ranking").AddComponent<ClearRankButton>();
        var choice = Build.Obj("ShopOrMoreGames").AddComponent<GameOverButtonShopOrMoreGamesBehavior>();
        choice.ShopSceneName = "Shop";
        choice.MoreGamesSceneName = "MoreGames";
        // Shop and More games share the spot (1.3, -3.2). Both go to the choice component, and
        // they send it GoToShop and GoToMoreGames.
        choice.ShopButton = TextButton("Shop", 1.3f, -3.2f);
        choice.ShopButton.Sender(choice.gameObject, "GoToShop");
        choice.MoreGamesButton = TextButton("More games", 1.3f, -3.2f);
        choice.MoreGamesButton.Sender(choice.gameObject, "GoToMoreGames");
        // Retry reloads GamePlay and Menu returns to MainMenu, each recording its own key.
        TextButton("Retry", -1.3f, -4).SceneButton<SurveyButton>("GameOver", "GamePlay").answeredPrefsKey = "RetryTapped";
        TextButton("Menu", 1.3f, -4).SceneButton<SurveyButton>("GameOver", "MainMenu").answeredPrefsKey = "MenuTapped";
        var gameCenter = Build.Obj("GameCenter").AddComponent<GameCenter>();
        TextButton("Game Center", 0, 4).Sender(gameCenter.gameObject, "CallGameCenter");
    }

    static void Ranking()
    {
        Build.MainCamera();
        // Rows are not editable here, unlike in GameOver.
        RankRows(false);
        BackButton("Ranking");
    }
}
