using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// The gameplay jobs, each run from the start through the example's scenes and typed input.
/// </summary>
public class GamePlayTests : TestGame
{
    /// <summary>
    /// Splash, the main menu's Play, the opening's Skip, then GamePlay, as a player gets there.
    /// </summary>
    internal static void ToGamePlay(bool tutorial = false)
    {
        FirstOpenDetector.NeedHelp = tutorial;
        StartGame();
        FramesUntilScene("MainMenu");
        Frames(30);
        Run("tap Play");
        FramesUntilScene("Opening");
        Frames(2);
        Run("tap Skip");
        FramesUntilScene("GamePlay");
        Frames(2);
        Assert.Equal("GamePlay", Application.loadedLevelName);
    }

    internal static T Field<T>(object target, string name)
    {
        return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
    }

    static Dragon Dragon { get { return Find<Dragon>(); } }

    /// <summary>
    /// Takes the dragon's collider away, so that a long run is not ended by a stray arrow.
    /// </summary>
    static void Untouchable()
    {
        Dragon.collider.enabled = false;
    }
    static Controller Controller { get { return Find<Controller>(); } }

    static T[] Spawned<T>(string name) where T : Component
    {
        return Controller.propsParent.GetComponentsInChildren<T>().Where(c => c.name == name + "(Clone)").ToArray();
    }

    /// <summary>
    /// Frames until a prop of that kind is spawned, then puts it in the dragon's row at that z.
    /// </summary>
    static T Before<T>(string name, float z) where T : Component
    {
        for (int i = 0; i < 600 && Spawned<T>(name).Length == 0; i++) Frames(1);
        T prop = Spawned<T>(name).Last();
        prop.transform.position = new Vector3(Dragon.transform.position.x, 0, z);
        return prop;
    }

    [Fact]
    public void ARunSpawnsScrollsAndPoolsPropsAndScoresByTime()
    {
        ToGamePlay();
        Untouchable();
        Frames(30 * 12);
        Assert.NotEmpty(Spawned<Tower>("Tower"));
        Assert.NotEmpty(Spawned<Building>("House"));
        Assert.NotEmpty(Spawned<Building>("Catapult"));
        Assert.True(Score.Get() >= 12 * 5);
        Assert.True(Find<Player>().Velocity > Controller.PlayerInitialSpeed);
        var house = Spawned<Building>("House").First();
        float z = house.transform.position.z;
        Frames(1);
        Assert.True(house.transform.position.z < z);

        Frames(30 * 30);
        // Houses come every second and take under ten to pass; released ones are reused.
        Assert.InRange(Spawned<Building>("House").Length, 2, 20);
    }

    [Fact]
    public void SpikedBallOddsFollowScoreAndSpeedOnceBothThresholdsPass()
    {
        ToGamePlay();
        Frames(5);
        Assert.Equal(0, Controller.SpikyBallCurrentProbability);
        Score.Add("Points", 300);
        Frames(1);
        Assert.Equal(0.1f, Controller.SpikyBallCurrentProbability, 4);
        Frames(1);
        float expected = 0.1f + 0.0001f * Score.Get() + 0.01f * Find<Player>().Velocity;
        Assert.Equal(expected, Controller.SpikyBallCurrentProbability, 3);
    }

    [Fact]
    public void TheMouseSteersWithinLimitsAndFireBurnsAHouseForPoints()
    {
        ToGamePlay();
        Run("mouse 640 480", "frames 30");
        Assert.Equal(0.4f, Dragon.transform.position.x, 3);
        Run("mouse 0 480", "frames 30");
        Assert.Equal(-0.4f, Dragon.transform.position.x, 3);

        var house = Before<Building>("House", 1);
        int points = Score.Get();
        Run("mouse 320 480", "down", "frames 1");
        house.transform.position = new Vector3(Dragon.transform.position.x, 0, 1);
        Run("frames 15", "up", "frames 1");
        Assert.Equal(1, Score.Get("DarkScore"));
        Assert.Equal("-1", house.GetComponentInChildren<ScoreIndicator>().GetComponent<TextMesh>().text);
        Assert.True(house.flame.emit);
        Assert.True(Score.Get() < points + 3);
        Frames(40);
        Assert.Null(house.GetComponentInChildren<ScoreIndicator>());
    }

    [Fact]
    public void ArrowsAndRocksCostHpTheMeterFollowsAndDeathGoesThroughTheInterstitial()
    {
        ToGamePlay();
        Before<Tower>("Tower", 1.4f);
        Frames(45);
        Assert.Equal(0.8f, Dragon.GetHPPercent(), 3);
        Assert.Equal(0.8f, Find<LifeMeter>().transform.localScale.y, 3);

        Before<Catapult>("Catapult", 3.2f);
        Frames(60);
        Assert.Equal(0.8f - 1f / 3, Dragon.GetHPPercent(), 3);

        PluginLog.Calls.Clear();
        Dragon.SendMessage("Hit", 100f);
        Frames(5);
        Assert.True(Dragon.dead);
        Assert.True(Dragon.NormalDragonMesh.animation.IsPlaying("Dying"));
        Assert.True(Dragon.blackPlane.renderer.material.color.a > 0);
        FramesUntilScene("GameOver", 90);
        Assert.Equal("GameOver", Application.loadedLevelName);
        Assert.Contains(PluginLog.Calls, c => c.StartsWith("[AdMob] Show"));
    }

    [Fact]
    public void ATripleTowerShootsThreeArrowsAndASingleOneASpikedBallByTheOdds()
    {
        ToGamePlay();
        var triple = Before<Tower>("TripleTower", 1.4f);
        Frames(2);
        Assert.Equal(3, Field<System.Collections.Generic.List<Transform>>(triple, "arrows").Count(a => a.gameObject.activeSelf));

        Controller.SpikyBallInitialProbability = 2;
        Score.Add("Points", 300);
        var tower = Before<Tower>("Tower", 1.4f);
        Frames(2);
        Assert.True(Field<System.Collections.Generic.List<Transform>>(tower, "spiky_balls")[0].gameObject.activeSelf);
        Frames(40);
        Assert.True(Dragon.GetHPPercent() < 1);
    }

    [Fact]
    public void OfflineDeathGoesStraightToGameOver()
    {
        ToGamePlay();
        PluginLog.Calls.Clear();
        Run("offline");
        Dragon.SendMessage("Hit", 100f);
        FramesUntilScene("GameOver", 60);
        Assert.Equal("GameOver", Application.loadedLevelName);
        Assert.DoesNotContain(PluginLog.Calls, c => c.StartsWith("[AdMob] Show"));
    }

    Transform[] powerups;

    /// <summary>
    /// Has the Controller spawn that power-up next frame and puts it on the dragon.
    /// </summary>
    void PickUp(int powerup)
    {
        powerups = powerups ?? Controller.powerupPrefab;
        Controller.powerupPrefab = new[] { powerups[powerup] };
        Controller.powerupSpawnStartTime = 0;
        Controller.GetType().GetField("powerupSpawnTTL", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(Controller, 0f);
        Frames(1);
        var pickup = Controller.propsParent.GetComponentsInChildren<Powerup>().Last();
        pickup.transform.position = Dragon.transform.position;
        Frames(2);
    }

    [Fact]
    public void PowerupsHealWhitenAndShieldAndLogTheirNames()
    {
        ToGamePlay();
        Dragon.SendMessage("Hit", 50f);
        Frames(5);
        PickUp(0);
        Assert.Equal(0.7f, Dragon.GetHPPercent(), 3);
        Assert.Equal("Health", TextOf("LogHUD"));
        PickUp(1);
        Assert.Equal(1f, Dragon.GetHPPercent(), 3);
        PickUp(2);
        Assert.Equal(Dragon.NormalDragonWhiteTexture, Dragon.NormalDragonSkinnedMesh.renderer.material.mainTexture);
        Assert.Equal(Dragon.blueFlame, Dragon.NormalDragonFire.renderer.material.mainTexture);
        PickUp(3);
        Assert.True(Dragon.shield.activeSelf);
        Assert.Equal("Shield", TextOf("LogHUD"));
        Frames(30 * 11);
        Assert.NotEqual(Dragon.NormalDragonWhiteTexture, Dragon.NormalDragonSkinnedMesh.renderer.material.mainTexture);
    }

    [Fact]
    public void TheShieldStopsArrowsThenBlinksFasterAtItsEndAndTurnsOff()
    {
        ToGamePlay();
        Frames(30 * 4);
        PickUp(3);
        var shield = Dragon.shield.GetComponent<Shield>();
        Before<Tower>("Tower", 1.4f);
        Frames(45);
        Assert.Equal(1f, Dragon.GetHPPercent(), 3);
        Untouchable();

        // Blinking starts 3 s before the end, every 0.5 s down to 0.1 s.
        var toggles = new System.Collections.Generic.List<float>();
        bool shown = shield.plane1.renderer.enabled;
        for (int i = 0; i < 30 * 10 && Dragon.shield.activeSelf; i++)
        {
            Frames(1);
            if (shield.plane1.renderer.enabled != shown) { toggles.Add(Time.time); shown = !shown; }
        }
        Assert.InRange(toggles.Count, 8, 20);
        Assert.True(toggles[1] - toggles[0] > toggles[toggles.Count - 1] - toggles[toggles.Count - 2]);
        Assert.False(Dragon.shield.activeSelf);
        Assert.True(shield.plane1.renderer.enabled);
    }

    [Fact]
    public void TenNegativeBurnsInARowBringTheBlackDragon()
    {
        ToGamePlay();
        Untouchable();
        Frames(30 * 8);
        PluginLog.Calls.Clear();
        for (int i = 0; i < 10; i++)
        {
            var house = Spawned<Building>("House").Concat(Spawned<Building>("Tree")).Concat(Spawned<Building>("Pine"))
                .First(b => b.points < 0 && !Field<bool>(b, "burned"));
            house.SendMessage("Burn", (Texture)null);
            Frames(1);
        }
        Frames(1);
        Assert.Equal(Dragon.NormalDragonBlackTexture, Dragon.NormalDragonSkinnedMesh.renderer.material.mainTexture);
        Assert.Equal(1, Score.Get("BlackDragon"));
        Assert.All(Object.FindObjectsOfType(typeof(Building)) as Building[], b => Assert.True(b.points >= 0));
        Assert.Contains(PluginLog.Calls, c => c.Contains("Easter Egg"));
    }

    static string State() { return Field<object>(Controller, "CurrentGameState").ToString(); }

    [Fact]
    public void AtTheScoreStepTheThemeChangesThroughThePortalAndPlayResumes()
    {
        ToGamePlay();
        Untouchable();
        Frames(30 * 6);
        Score.Add("Points", 500);
        Frames(1);
        Assert.Equal("StartingToChangeTheme", State());
        var portal = Field<GameObject>(Controller.ChangingThemeAnimation, "PortalObject").transform;
        float grown = 0;
        for (int i = 0; i < 30 * 30 && State() == "StartingToChangeTheme"; i++)
        {
            Assert.DoesNotContain(Spawned<Tower>("Tower"), t => t.transform.position.z > Controller.destroyPositionZ && grown > 0);
            Frames(1);
            if (portal.gameObject.activeSelf) grown = Mathf.Max(grown, portal.localScale.x);
        }
        Assert.Equal("FinishingChangingTheme", State());
        Assert.Equal(1f, grown, 3);
        Frames(1);
        Assert.Empty(Spawned<Building>("House"));
        Themes theme = ThemeManager.getCurrentTheme();
        Assert.True(theme == Themes.Ocean || theme == Themes.Desert);
        Assert.StartsWith(theme.ToString(), GameObject.Find("River").renderer.sharedMaterial.name);
        Assert.StartsWith(theme.ToString(), GameObject.Find("Background").renderer.sharedMaterial.name);
        Assert.Equal(1250f, Field<float>(Controller, "NextScoreForChangingTheme"));
        for (int i = 0; i < 30 * 5 && State() != "Playing"; i++) Frames(1);
        Assert.Equal("Playing", State());
        Frames(30 * 8);
        Assert.StartsWith(theme.ToString(), Spawned<Building>("House").Last().renderer.sharedMaterial.name);
    }
}
