/*
 * Plays whole runs of the GamePlay scene and checks its rules: props spawning, scrolling and
 * reuse, scoring, steering and fire, damage and death, power-ups and the shield, the black-dragon
 * streak, theme changes, spawn timing, the tutorial, pause and microphone fire. Each test starts
 * with ToGamePlay, which walks the menus with typed commands. It then advances frames and reads
 * scene objects, private fields included, through Field. Before and PickUp put a prop or power-up
 * on the dragon's path so that hits come at known frames. Frame counts are written as 30 per
 * second of play. Score, ThemeManager and FirstOpenDetector are reached statically, and the
 * assembly runs these tests one at a time.
 */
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
        // Set before StartGame so the run begins with the first-play lessons on or off; only the
        // tutorial test passes true.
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

    /// <summary>
    /// Reflection finds a field declared on the target's runtime type, public or not. A wrong name
    /// makes GetField return null and so throws a NullReferenceException, and a field of another
    /// type fails the cast, so a boxed float cannot be read as int.
    /// </summary>
    internal static T Field<T>(object target, string name)
    {
        return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
    }

    /// <summary>
    /// Find runs on every read, so after a scene reload this gives the new scene's dragon, never
    /// the old one.
    /// </summary>
    static Dragon Dragon { get { return Find<Dragon>(); } }

    /// <summary>
    /// Takes the dragon's collider away, so that a long run is not ended by a stray arrow.
    /// </summary>
    static void Untouchable()
    {
        Dragon.collider.enabled = false;
    }
    static Controller Controller { get { return Find<Controller>(); } }

    /// <summary>
    /// Only props under Controller.propsParent whose name is exactly the prefab name plus "(Clone)"
    /// count, so "Tower" never matches a "TripleTower(Clone)".
    /// </summary>
    static T[] Spawned<T>(string name) where T : Component
    {
        return Controller.propsParent.GetComponentsInChildren<T>().Where(c => c.name == name + "(Clone)").ToArray();
    }

    /// <summary>
    /// Frames until a prop of that kind is spawned, then puts it in the dragon's row at that z.
    /// </summary>
    static T Before<T>(string name, float z) where T : Component
    {
        // Waits at most 600 frames; if none appears, Last throws InvalidOperationException and the
        // test fails there.
        for (int i = 0; i < 600 && Spawned<T>(name).Length == 0; i++) Frames(1);
        T prop = Spawned<T>(name).Last();
        // Taking the dragon's x and setting y to 0 puts the prop in the dragon's row wherever it
        // spawned; the caller's z sets its distance along the track.
        prop.transform.position = new Vector3(Dragon.transform.position.x, 0, z);
        return prop;
    }

    [Fact]
    public void ARunSpawnsScrollsAndPoolsPropsAndScoresByTime()
    {
        ToGamePlay();
        Untouchable();
        // Twelve seconds pass with the collider off, so no arrow or rock can end the run before
        // the checks.
        Frames(30 * 12);
        Assert.NotEmpty(Spawned<Tower>("Tower"));
        Assert.NotEmpty(Spawned<Building>("House"));
        Assert.NotEmpty(Spawned<Building>("Catapult"));
        // This needs at least 5 points a second, 12 * 5 = 60 after the 12 seconds, and the player
        // must have sped up past its starting speed.
        Assert.True(Score.Get() >= 12 * 5);
        Assert.True(Find<Player>().Velocity > Controller.PlayerInitialSpeed);
        // One frame later the same house has a smaller z, so props move toward negative z.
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
        // Before score and speed reach their thresholds, the odds of a spiked ball are 0.
        Assert.Equal(0, Controller.SpikyBallCurrentProbability);
        // 300 points push the score over its threshold, and one frame later the odds start at 0.1.
        Score.Add("Points", 300);
        Frames(1);
        Assert.Equal(0.1f, Controller.SpikyBallCurrentProbability, 4);
        Frames(1);
        // From the next frame on, the odds grow by 0.0001 a point and 0.01 a unit of speed: with
        // 300 points and velocity 2 that is 0.1 + 0.03 + 0.02 = 0.15. Score.Get also counts time
        // points, so it is read again here.
        float expected = 0.1f + 0.0001f * Score.Get() + 0.01f * Find<Player>().Velocity;
        Assert.Equal(expected, Controller.SpikyBallCurrentProbability, 3);
    }

    [Fact]
    public void TheMouseSteersWithinLimitsAndFireBurnsAHouseForPoints()
    {
        ToGamePlay();
        // The right and left screen edges, x 640 and 0, leave the dragon at x 0.4 and -0.4 after
        // 30 frames, its steering limits.
        Run("mouse 640 480", "frames 30");
        Assert.Equal(0.4f, Dragon.transform.position.x, 3);
        Run("mouse 0 480", "frames 30");
        Assert.Equal(-0.4f, Dragon.transform.position.x, 3);
        // With useArrows on, the key command moves the dragon 0.2 to the right, from -0.4 to -0.2;
        // useArrows is turned off again so the mouse steers for the rest of the test.
        Dragon.useArrows = true;
        Run("key RightArrow 6");
        Assert.Equal(-0.2f, Dragon.transform.position.x, 3);
        Dragon.useArrows = false;

        var house = Before<Building>("House", 1);
        int points = Score.Get();
        // The pointer moves to the centre, x 320, and the button stays down through 16 frames.
        Run("mouse 320 480", "down", "frames 1");
        // The dragon moved toward the centre during that frame, so the house is lined up with it
        // again.
        house.transform.position = new Vector3(Dragon.transform.position.x, 0, 1);
        Run("frames 15", "up", "frames 1");
        // The burn counts once in DarkScore, shows -1 over the house and leaves its flame
        // emitting, and the total rises by less than 3 over these frames.
        Assert.Equal(1, Score.Get("DarkScore"));
        Assert.Equal("-1", house.GetComponentInChildren<ScoreIndicator>().GetComponent<TextMesh>().text);
        Assert.True(house.flame.emit);
        Assert.True(Score.Get() < points + 3);
        // 40 frames later the -1 indicator is gone from the house.
        Frames(40);
        Assert.Null(house.GetComponentInChildren<ScoreIndicator>());

        // The water dragon aims at the finger: fire sent sideways makes no way ahead, and once it
        // is released the next one still comes.
        ThemeManager.buyWaterDragon(true);
        // Buying and selecting the water dragon, then reloading GamePlay, starts a run with that
        // dragon; Untouchable is called again because the reload brings a new dragon.
        ThemeManager.toggleCurrentDragonAndTheme();
        Run("load GamePlay", "frames 2");
        Untouchable();
        Run("mouse 639 1", "down", "frames 200");
        Assert.NotEmpty(Object.FindObjectsOfType(typeof(FireProjectile)));
    }

    [Fact]
    public void ArrowsAndRocksCostHpTheMeterFollowsAndDeathGoesThroughTheInterstitial()
    {
        ToGamePlay();
        // A tower at z 1.4 hits within 45 frames. One arrow takes 20% of HP, the life meter's y
        // scale follows at 0.8, and Reason 0 marks an arrow.
        Before<Tower>("Tower", 1.4f);
        Frames(45);
        Assert.Equal(0.8f, Dragon.GetHPPercent(), 3);
        Assert.Equal(0.8f, Find<LifeMeter>().transform.localScale.y, 3);
        Assert.Equal(0, Score.Get("Reason"));

        // A catapult at z 3.2 lands a rock within 60 frames and takes a third of HP: 0.8 - 0.333 =
        // 0.467, with Reason now 1.
        Before<Catapult>("Catapult", 3.2f);
        Frames(60);
        Assert.Equal(0.8f - 1f / 3, Dragon.GetHPPercent(), 3);
        Assert.Equal(1, Score.Get("Reason"));

        // The plugin log is cleared so that the checks below see only the calls from this death.
        PluginLog.Calls.Clear();
        // Hit 100 makes the death certain; the logged reason is rock, the kind of the last message
        // sent.
        Dragon.SendMessage("Hit", 100f);
        Dragon.SendMessage("HitRock");
        Frames(5);
        Assert.True(Dragon.dead);
        Assert.True(Dragon.NormalDragonMesh.animation.IsPlaying("Dying"));
        // A black-plane alpha above 0 shows that the fade has begun within 5 frames.
        Assert.True(Dragon.blackPlane.renderer.material.color.a > 0);
        FramesUntilScene("GameOver", 90);
        Assert.Equal("GameOver", Application.loadedLevelName);
        // Online, the AdMob Show call comes by the time GameOver loads, and the stats line with
        // the reason comes one frame later.
        Assert.Contains(PluginLog.Calls, c => c.StartsWith("[AdMob] Show"));
        Frames(1);
        Assert.Contains(PluginLog.Calls, c => c.EndsWith("Stats DeathReason rock 1"));
    }

    [Fact]
    public void ATripleTowerShootsThreeArrowsAndASingleOneASpikedBallByTheOdds()
    {
        ToGamePlay();
        // All three of a triple tower's arrows are active 2 frames after the tower is placed.
        var triple = Before<Tower>("TripleTower", 1.4f);
        Frames(2);
        Assert.Equal(3, Field<System.Collections.Generic.List<Transform>>(triple, "arrows").Count(a => a.gameObject.activeSelf));

        // Initial odds of 2, with 300 points past the threshold, make the next single tower arm
        // the first of its spiky_balls, which then takes HP within 40 frames.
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
        // After the offline command no ad is shown and GameOver comes within 60 frames.
        Run("offline");
        Dragon.SendMessage("Hit", 100f);
        FramesUntilScene("GameOver", 60);
        Assert.Equal("GameOver", Application.loadedLevelName);
        Assert.DoesNotContain(PluginLog.Calls, c => c.StartsWith("[AdMob] Show"));
    }

    /// <summary>
    /// Holds the scene's full prefab list. The first PickUp saves it here because each call
    /// replaces Controller.powerupPrefab with a one-item array; without it, PickUp(1) would index
    /// that array and throw. xUnit makes a new class instance for each test, so this starts as null
    /// every time.
    /// </summary>
    Transform[] powerups;

    /// <summary>
    /// Has the Controller spawn that power-up next frame and puts it on the dragon.
    /// </summary>
    Powerup PickUp(int powerup)
    {
        powerups = powerups ?? Controller.powerupPrefab;
        Controller.powerupPrefab = new[] { powerups[powerup] };
        // A start time of 0 and a private TTL of 0 make the spawn due on the next frame.
        Controller.powerupSpawnStartTime = 0;
        Controller.GetType().GetField("powerupSpawnTTL", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(Controller, 0f);
        Frames(1);
        // The spawned power-up is moved onto the dragon, and 2 frames let the pickup happen.
        var pickup = Controller.propsParent.GetComponentsInChildren<Powerup>().Last();
        pickup.transform.position = Dragon.transform.position;
        Frames(2);
        return pickup;
    }

    [Fact]
    public void PowerupsHealWhitenAndShieldAndLogTheirNames()
    {
        ToGamePlay();
        // Hit 50 comes first so the healing can be measured: power-up 0 leaves HP at 0.7 and logs
        // "Health".
        Dragon.SendMessage("Hit", 50f);
        Frames(5);
        var health = PickUp(0);
        Assert.Equal(0.7f, Dragon.GetHPPercent(), 3);
        Assert.Equal("Health", TextOf("LogHUD"));
        // The picked power-up goes back to the pool only when its pickup tween ends.
        var pool = Field<System.Collections.Generic.Dictionary<Transform, System.Collections.Generic.List<Transform>>>(Controller, "stack");
        Assert.DoesNotContain(pool.Values, s => s.Contains(health.transform));
        Frames(15);
        Assert.Contains(pool.Values, s => s.Contains(health.transform));
        // Power-up 1 fills HP to 1, power-up 2 swaps in the white skin and the blue flame, and
        // power-up 3 raises the shield; 11 seconds later the white skin is gone.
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
        // Four seconds of play come first. Then the shield is raised and a tower is placed as in
        // the arrow test, and HP stays at 1 where that test saw 0.8.
        Frames(30 * 4);
        PickUp(3);
        var shield = Dragon.shield.GetComponent<Shield>();
        Before<Tower>("Tower", 1.4f);
        Frames(45);
        Assert.Equal(1f, Dragon.GetHPPercent(), 3);
        Untouchable();

        // Blinking starts 3 s before the end, every 0.5 s down to 0.1 s.
        var toggles = new System.Collections.Generic.List<float>();
        // Records the time of every change in plane1's visibility until the shield goes off or 10
        // seconds pass. The gap between the first two toggles must exceed the gap between the last
        // two, and the plane must be left visible.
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
        // Eight seconds give the run enough houses, trees and pines with negative points to burn.
        Frames(30 * 8);
        PluginLog.Calls.Clear();
        for (int i = 0; i < 10; i++)
        {
            // Each pass burns a negative building that is not yet burned, judged by its private
            // burned flag; First throws if none is left.
            var house = Spawned<Building>("House").Concat(Spawned<Building>("Tree")).Concat(Spawned<Building>("Pine"))
                .First(b => b.points < 0 && !Field<bool>(b, "burned"));
            house.SendMessage("Burn", (Texture)null);
            Frames(1);
        }
        Frames(1);
        // Ten such burns turn the skin black, count BlackDragon once and leave no building with
        // negative points.
        Assert.Equal(Dragon.NormalDragonBlackTexture, Dragon.NormalDragonSkinnedMesh.renderer.material.mainTexture);
        Assert.Equal(1, Score.Get("BlackDragon"));
        Assert.All(Object.FindObjectsOfType(typeof(Building)) as Building[], b => Assert.True(b.points >= 0));
        // Houses already present are set aside. The loop waits up to 900 frames, one after each
        // failed look, for a house spawned after the change.
        var known = Spawned<Building>("House").ToList();
        Building made = null;
        for (int i = 0; i < 900 && made == null; i++, Frames(1)) made = Spawned<Building>("House").FirstOrDefault(b => !known.Contains(b));
        Frames(1);
        // The points are read and the burn is sent with no frame between, so time scoring cannot
        // add to the single point the new house gives; the easter egg is logged.
        int points = Score.Get();
        made.SendMessage("Burn", (Texture)null);
        Assert.Equal(points + 1, Score.Get());
        Assert.Contains(PluginLog.Calls, c => c.Contains("Easter Egg"));
    }

    /// <summary>
    /// The private game state is compared by the name its ToString gives.
    /// </summary>
    static string State() { return Field<object>(Controller, "CurrentGameState").ToString(); }

    [Fact]
    public void AtTheScoreStepTheThemeChangesThroughThePortalAndPlayResumes()
    {
        ToGamePlay();
        Untouchable();
        Frames(30 * 6);
        // 500 points after 6 seconds start the theme change on the next frame.
        Score.Add("Points", 500);
        Frames(1);
        Assert.Equal("StartingToChangeTheme", State());
        var portal = Field<GameObject>(Controller.ChangingThemeAnimation, "PortalObject").transform;
        float grown = 0;
        // Runs through up to 30 seconds of the change. Once the portal has been seen growing, no
        // tower may still be beyond destroyPositionZ, and the largest portal scale seen must reach
        // 1.
        for (int i = 0; i < 30 * 30 && State() == "StartingToChangeTheme"; i++)
        {
            Assert.DoesNotContain(Spawned<Tower>("Tower"), t => t.transform.position.z > Controller.destroyPositionZ && grown > 0);
            Frames(1);
            if (portal.gameObject.activeSelf) grown = Mathf.Max(grown, portal.localScale.x);
        }
        Assert.Equal("FinishingChangingTheme", State());
        Assert.Equal(1f, grown, 3);
        Frames(1);
        // A frame after the change finishes, the houses are gone, the new theme (Ocean or Desert)
        // names the river and background materials, and the next change is set for 1250 points.
        Assert.Empty(Spawned<Building>("House"));
        Themes theme = ThemeManager.getCurrentTheme();
        Assert.True(theme == Themes.Ocean || theme == Themes.Desert);
        Assert.StartsWith(theme.ToString(), GameObject.Find("River").renderer.sharedMaterial.name);
        Assert.StartsWith(theme.ToString(), GameObject.Find("Background").renderer.sharedMaterial.name);
        Assert.Equal(1250f, Field<float>(Controller, "NextScoreForChangingTheme"));
        // Play must resume within 5 seconds, and houses spawned 8 seconds later use the new
        // theme's material.
        for (int i = 0; i < 30 * 5 && State() != "Playing"; i++) Frames(1);
        Assert.Equal("Playing", State());
        Frames(30 * 8);
        Assert.StartsWith(theme.ToString(), Spawned<Building>("House").Last().renderer.sharedMaterial.name);
    }

    [Fact]
    public void PropsStartAtTheirDelaysAndStepSidewaysByTheFixedDistance()
    {
        ToGamePlay();
        Untouchable();
        // Spawn times are measured from the Controller's private initialTime, and the private
        // lastX is followed as it changes.
        float start = Field<float>(Controller, "initialTime"), firstTree = -1, firstHouse = -1, firstTower = -1;
        float lastX = Field<float>(Controller, "lastX");
        for (int i = 0; i < 30 * 7; i++)
        {
            Frames(1);
            if (firstTree < 0 && Spawned<Building>("Tree").Length + Spawned<Building>("Pine").Length > 0) firstTree = Time.time - start;
            if (firstHouse < 0 && Spawned<Building>("House").Length > 0) firstHouse = Time.time - start;
            if (firstTower < 0 && Spawned<Tower>("Tower").Length > 0) firstTower = Time.time - start;
            float x = Field<float>(Controller, "lastX");
            // Only frames where lastX changed are checked, and each new value must lie 0.1 to 1
            // from 0.
            if (x == lastX) continue;
            Assert.InRange(Mathf.Abs(x), 0.1f, 1f);
            // Whole steps of 2 * 0.38194445 (one a prop, and again past the gap around 0),
            // wrapped into -1..1.
            float step = ((x - lastX) % 2 + 2) % 2;
            // The step is the move wrapped into 0 to 2. From lastX 0.5 to x -0.4444, the move
            // -0.9444 becomes -0.9444 + 2 = 1.0556, which matches k = 4 (3.0556 % 2). From -0.5 to
            // 0.2639 the step is 0.7639, which matches k = 1.
            Assert.Contains(Enumerable.Range(1, 5), k => Mathf.Abs((k * 0.7638889f) % 2 - step) < 1e-3f);
            lastX = x;
        }
        // A kind that never spawned keeps -1 and fails its range.
        Assert.InRange(firstTree, 0, 0.2f);
        Assert.InRange(firstHouse, 1, 1.2f);
        Assert.InRange(firstTower, 5, 5.2f);
    }

    [Fact]
    public void FirstPlayTeachesFlyingThenFiringAndLaterPlaysShowTheControls()
    {
        ToGamePlay(true);
        // On first play nothing spawns and the score stays 0 for 6 seconds until the player
        // steers; steering right and then a tap each move the lesson on.
        Assert.Equal("Learn to fly:\nTilt the device\nto move around", TextOf("Message"));
        Frames(30 * 6);
        Assert.Equal(0, Score.Get());
        Assert.Empty(Spawned<Building>("Tree"));
        Run("mouse 640 480", "frames 3");
        Assert.Equal("Good!\nNow touch the\nscreen to fire!", TextOf("Message"));
        Run("down", "frames 2", "up", "frames 1");
        Assert.Equal("Excellent!\nNow prepare to\nAttack!", TextOf("Message"));
        Assert.True(Find<Hint>().AllowStart);
        // After the lessons the message is gone within 7 seconds, NeedHelp is cleared and scoring
        // has begun.
        Frames(30 * 7);
        Assert.Null(GameObject.Find("Message"));
        Assert.False(FirstOpenDetector.NeedHelp);
        Assert.True(Score.Get() > 0);

        // NeedHelp stays false across the reload, so the next run shows the short controls hint
        // instead of the lessons.
        Run("load GamePlay", "frames 2");
        Assert.Equal("Tilt to fly\nTouch the screen\nto fire!", TextOf("Message"));
        Assert.True(Find<Hint>().AllowStart);
    }

    [Fact]
    public void PauseFreezesTimeAndMutesThenResumeRetryAndQuitWork()
    {
        ToGamePlay();
        Untouchable();
        Frames(30 * 3);
        // The pause button is drawn at that rect after 3 seconds, and the tap's x, 588, lies in
        // its span from 550.4 to 627.2.
        Assert.Contains("Button [550.4,28.8,76.8,76.8] ", GUI.HostDrawn);
        Run("tap 588 892");
        // While paused, the time scale is 0 and audio is paused. Over 30 frames the clock, a
        // tree's z and the score must not move, and a retry texture is drawn.
        Assert.Equal(0, Time.timeScale);
        Assert.True(AudioListener.pause);
        var tree = Spawned<Building>("Tree").Concat(Spawned<Building>("Pine")).First();
        float time = Time.time, z = tree.transform.position.z;
        int points = Score.Get();
        Frames(30);
        Assert.Equal(time, Time.time);
        Assert.Equal(z, tree.transform.position.z);
        Assert.Equal(points, Score.Get());
        Assert.Contains(GUI.HostDrawn, d => d.StartsWith("DrawTexture") && d.EndsWith(" retry"));

        // Tapping at 320, 576 resumes play: the time scale is 1, audio is back and the clock moves
        // again.
        Run("tap 320 576", "frames 2");
        Assert.Equal(1, Time.timeScale);
        Assert.False(AudioListener.pause);
        Assert.True(Time.time > time);

        // The pause command and then a tap at 464, 384 retries, giving a fresh GamePlay with score
        // 0. The time scale must be back at 1, since it is global and a leftover 0 would freeze
        // the next scene.
        Run("pause", "frames 1");
        Assert.Equal(0, Time.timeScale);
        Run("tap 464 384", "frames 2");
        Assert.Equal("GamePlay", Application.loadedLevelName);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(0, Score.Get());

        // Pause and then a tap at 176, 384 quits to MainMenu, again with a time scale of 1.
        Run("pause", "frames 1", "tap 176 384", "frames 2");
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.Equal(1, Time.timeScale);
    }

    static string Wav(float amplitude)
    {
        string file = System.IO.Path.GetTempFileName();
        // Six seconds of 16-bit mono PCM at 8000 Hz make 48000 samples and 96000 data bytes, so
        // the RIFF size is 36 + 96000 = 96036.
        int rate = 8000, count = rate * 6;
        using (var writer = new System.IO.BinaryWriter(System.IO.File.Create(file)))
        {
            writer.Write(System.Text.Encoding.ASCII.GetBytes("RIFF"));
            writer.Write(36 + count * 2);
            writer.Write(System.Text.Encoding.ASCII.GetBytes("WAVEfmt "));
            // The fmt chunk holds 16 bytes: format 1 (PCM), 1 channel, the rate, a byte rate of
            // 16000, a block align of 2 and 16 bits. BinaryWriter writes little-endian, as WAV
            // needs.
            writer.Write(16); writer.Write((short)1); writer.Write((short)1);
            writer.Write(rate); writer.Write(rate * 2); writer.Write((short)2); writer.Write((short)16);
            writer.Write(System.Text.Encoding.ASCII.GetBytes("data"));
            writer.Write(count * 2);
            // A square wave flips sign every 20 samples, 200 Hz at 8000 Hz, scaled to 16 bits: 0.6
            // gives ±19660 and 0.001 gives ±32.
            for (int i = 0; i < count; i++) writer.Write((short)((i / 20 % 2 == 0 ? 1 : -1) * amplitude * 32767));
        }
        return file;
    }

    [Theory]
    [InlineData(0.6f, true)]
    [InlineData(0.001f, false)]
    public void ABlowIntoTheMicrophoneFiresWhenTheMicOptionIsOn(float amplitude, bool fires)
    {
        string file = Wav(amplitude);
        try
        {
            // The variable is set before the mic option and the game start so that this run picks
            // it up; the loud file must make fire appear within 3 seconds and the quiet one must
            // not.
            System.Environment.SetEnvironmentVariable("GAME_MIC_WAV", file);
            Options.EnableMic();
            ToGamePlay();
            Untouchable();
            Frames(30 * 3);
            Assert.Equal(fires, Object.FindObjectsOfType(typeof(FireProjectile)).Length > 0);
        }
        finally
        {
            // The variable is cleared and the file deleted even when an assert fails, since
            // environment variables are process-wide and the next test would otherwise still see
            // the file.
            System.Environment.SetEnvironmentVariable("GAME_MIC_WAV", null);
            System.IO.File.Delete(file);
        }
    }
}
