/*
 * Builds the secondary scenes: the shop, more games, the survey, and one sample scene per plug-in.
 * Samples that talk to a server build their URLs from ServerAddress, which reads the
 * GAME_SERVER_PORT environment variable on every call. Scene changes go through
 * SceneButton<SurveyButton>, which also records a preference key, the same way MainMenu and
 * GameOver do.
 */
using System;
using UnityEngine;

/// <summary>
/// The shop, more games and survey scenes, and the plug-in sample scenes reached with `load`.
/// The sample scenes' server addresses point at the server stand-in (GAME_SERVER_PORT).
/// </summary>
public static partial class Scenes
{
    /// <summary>
    /// Used by InternetConfigSample, and public so code outside Scenes can use the same value.
    /// </summary>
    public const string ConfigPassword = "config-password";

    public static string ServerAddress
    {
        // Evaluated on each read. When GAME_SERVER_PORT is unset, ?? falls back to 8080. The
        // result always ends in a slash, so callers append bare paths such as config or test.txt.
        get { return "http://127.0.0.1:" + (Environment.GetEnvironmentVariable("GAME_SERVER_PORT") ?? "8080") + "/"; }
    }

    static void BackButton(string page)
    {
        // Leaves page for MainMenu and records BackTapped; for example, BackButton("Shop") ties
        // the Shop scene back to the menu.
        TextButton("Back", 0, -4).SceneButton<SurveyButton>(page, "MainMenu").answeredPrefsKey = "BackTapped";
    }

    static void Shop()
    {
        Build.MainCamera();
        Build.Obj("Shop").AddComponent<ShopManagerZalvedor>();
        var banner = Build.Obj("StoreBanner", null, 0, 2);
        banner.Box(4, 1, 0.2f);
        banner.Look();
        var store = banner.AddComponent<StoreBanner>();
        store.bannerAppStore = Build.Tex("app store banner");
        store.bannerGooglePlay = Build.Tex("google play banner");
        var restore = TextButton("Restore", 0, -2, "Restore purchases");
        var restoreButton = restore.AddComponent<RestorePurchasesButton>();
        // GetChild(0) takes the button's first child as its label, the same layout TextButton
        // relies on.
        restoreButton.ButtonText = restore.transform.GetChild(0).GetComponent<TextMesh>();
        restoreButton.shopController = Build.Obj("ShopController").AddComponent<ShopController>();
        BackButton("Shop");
    }

    static void MoreGames()
    {
        Build.MainCamera();
        // The warning starts hidden and is handed to the store button by reference.
        var warning = NoInternetWarning();
        var store = TextButton("Store page", 0, 2).AddComponent<AcessUrlWithClick>();
        store.urlGooglePlay = "market://details?id=com.example.othergame";
        store.urlAppStore = "itms-apps://itunes.example/app/othergame";
        store.NoInternetMessage = warning;
        TextButton("Website", 0, 1).AddComponent<OpenURLButton>().url = "http://www.studio.example/";
        TextButton("Partner game", 0, 0).AddComponent<ObnoNexBehaviour>();
        // GameObject.Find matches by name and finds only active objects, so these strings must
        // equal the button names above.
        foreach (string name in new[] { "Store page", "Website", "Partner game" })
            GameObject.Find(name).AddComponent<ButtonColor>().colorPressed = Color.gray;
        BackButton("MoreGames");
    }

    static void Survey()
    {
        Build.MainCamera();
        Build.Obj("Question", null, 0, 3).Text("Do you like the game?").gameObject.AddComponent<TextLang>();
        string[] answers = { "Yes", "No" };
        for (int i = 0; i < answers.Length; i++)
        {
            // Yes sits at y 1 and No at y 0. Either answer sets SurveyAnswered, the key the menu's
            // survey button depends on.
            var answer = Build.Button(answers[i], 0, 1 - i).SceneButton<SurveyButton>("Survey", "MainMenu");
            answer.answeredPrefsKey = "SurveyAnswered";
            answer.category = "Survey";
            answer.action = "Like";
            answer.transform.GetChild(0).gameObject.AddComponent<TextLang>();
        }
    }

    static void InternetConfigSample()
    {
        Build.MainCamera();
        var sample = Build.Obj("InternetConfig").AddComponent<InternetConfigSample>();
        sample.URL = ServerAddress + "config";
        sample.bundleIdentifier = "com.example.dragongame";
        sample.password = ConfigPassword;
    }

    static void WWWText()
    {
        Build.MainCamera();
        var text = Build.Obj("WWWText");
        text.Text("");
        text.AddComponent<TestWWW>().url = ServerAddress + "test.txt";
    }

    static void AdMob()
    {
        Build.MainCamera();
        var loader = Build.Obj("AdMobLoader").AddComponent<AdMobLoader>();
        // global:: selects the top-level Button type.
        loader.show = Build.Button("Show", 0, 1).GetComponent<global::Button>();
        // Show sends RequestInterstitial to the loader and Request sends ReloadInterstitial.
        loader.show.gameObject.Sender(loader.gameObject, "RequestInterstitial");
        loader.Request = Build.Button("Request", 0, 0).GetComponent<global::Button>();
        loader.Request.gameObject.Sender(loader.gameObject, "ReloadInterstitial");
    }

    static void AdColonySample()
    {
        Build.MainCamera();
        var video = Build.Button("Video", 0, 0);
        video.AddComponent<AdColonyLoader>();
        // The listener (on the AdColony object kept from Splash) hooks the callbacks first.
        video.Sender(GameObject.Find("AdColony"), "OnVideoShow");
        video.Sender(video, "PerformButtonPressLogic");
        var texture = video.AddComponent<AdColonyButtonTextureAvaibility>();
        texture.avaibleTexture = Build.Tex("video available");
        texture.notAvaibleTexture = Build.Tex("video not available");
    }

    static void Banners()
    {
        Build.MainCamera();
        var banners = Build.Obj("Banners").AddComponent<BannerManagerZalvedor>();
        banners.bannerposition = BannerManagerZalvedor.BannerPosition.BOTTON_CENTER;
        banners.publisherIdAndroid = "ADWHIRL_ANDROID_ID";
        var adapter = Build.Obj("AdWhirl").AddComponent<AdWhirlAdapter>();
        adapter.isLandscape = false;
    }

    static void ChartBoost()
    {
        Build.MainCamera();
        Build.Obj("ChartBoostGUI").AddComponent<ChartBoostGUIManager>();
    }
}
