/*
 * Builds the gameplay scene and the prefabs it spawns from. GamePlayPrefabs fills the static
 * prefab fields once, and GamePlay and Dragon later read those fields to wire the Controller and
 * the player, so the prefabs must exist before the scene is built. Small helpers each make one
 * object with its components and return it, which keeps the builders to wiring and numbers. The
 * four theme names drive every per-theme lookup, from catapult meshes to the themes-material
 * singleton, and their order decides which material lands in which slot.
 */
using UnityEngine;

/// <summary>
/// The GamePlay scene and its prefabs: the props that the Controller spawns, their projectiles,
/// the power-ups, the dragon's fire and the river variations.
/// </summary>
public static partial class Scenes
{
    /// <summary>
    /// Prefab roots are null until GamePlayPrefabs runs, and GamePlay hands them on as they stand.
    /// </summary>
    static Transform scoreIndicator, house, tower, tripleTower, catapult, fire;
    static Transform[] trees, powerups, riverVariations;

    /// <summary>
    /// Order matters. Indexes 0 to 3 map by position to the Medieval, Oriental, Ocean and Desert
    /// slots in ThemeMaterialsObject. Each name is also spliced into keys such as
    /// OceanThemeCatapultMesh, so its spelling must match those keys.
    /// </summary>
    static readonly string[] themeNames = { "Medieval", "Oriental", "Ocean", "Desert" };

    /// <summary>
    /// Makes a burnable building on the Building layer, with a box w wide, h tall and w deep.
    /// normalPoints and waterPoints give the score for each dragon kind: houses and trees pass -1
    /// and 1, so they count against the normal dragon and for the water dragon.
    /// </summary>
    static GameObject Prop(string name, float w, float h, int normalPoints, int waterPoints)
    {
        var go = Build.Asset(name, 0, 0, 14);
        go.layer = LayerMask.NameToLayer("Building");
        go.Box(w, h, w);
        go.Look();
        go.AddComponent<SetGameThemeMaterial>();
        go.AddComponent<Prop>();
        var building = go.AddComponent<Building>();
        building.NormalDragonPoints = normalPoints;
        building.WaterDragonPoints = waterPoints;
        building.flame = Build.Obj("Flame", go).AddComponent<ParticleEmitter>();
        building.setFire = Build.Sound(go, "setFire");
        building.fire = Build.Sound(go, "fire");
        building.burnColor = new Color(0.3f, 0.2f, 0.2f, 1);
        // Copies the static field, so scoreIndicator must be set before any Prop call; a Prop made
        // earlier would carry null.
        building.scoreIndicator = scoreIndicator;
        return go;
    }

    /// <summary>
    /// A tower is a 0.4 wide, 1 tall prop. A triple tower scores 2 for either dragon and a single
    /// one scores 1. Both kinds receive the same arrow and spiked-ball prefabs.
    /// </summary>
    static Transform MakeTower(string name, bool triple, Transform arrow, Transform spikyBall)
    {
        var go = Prop(name, 0.4f, 1, triple ? 2 : 1, triple ? 2 : 1);
        var component = go.AddComponent<Tower>();
        component.arrow = arrow;
        component.spiky_ball = spikyBall;
        component.triple = triple;
        component.PlayerVelocityDistanceMultiplier = 0;
        return go.transform;
    }

    static void GamePlayPrefabs()
    {
        // Built before any Prop, since Prop copies scoreIndicator into each Building.
        var indicator = Build.Asset("ScoreIndicator");
        indicator.Text("");
        indicator.AddComponent<ScoreIndicator>();
        scoreIndicator = indicator.transform;

        house = Prop("House", 0.4f, 0.4f, -1, 1).transform;
        // Two tree variants, 0.6 and 0.8 tall, which the Controller receives as one array.
        trees = new[] { Prop("Tree", 0.3f, 0.6f, -1, 1).transform, Prop("Pine", 0.3f, 0.8f, -1, 1).transform };

        // Arrows and spiked balls fall from above the tower; their long boxes reach back to the
        // dragon's row, as the towers shoot at it.
        var arrow = Build.Asset("Arrow", 0, 2, 0);
        arrow.layer = LayerMask.NameToLayer("Projectile");
        // The box's center moves 1.5 back along z, so a box 4 long spans from 3.5 behind the arrow
        // to 0.5 ahead of it.
        arrow.Box(0.2f, 0.3f, 4, true).center = new Vector3(0, 0, -1.5f);
        var arrowComponent = arrow.AddComponent<ArrowProjectile>();
        arrowComponent.trail_renderer = arrow.AddComponent<TrailRenderer>();
        arrowComponent.velocity = 2;
        var ball = Build.Asset("SpikeBall", 0, 2, 0);
        ball.layer = LayerMask.NameToLayer("Projectile");
        ball.Box(0.3f, 0.3f, 4, true).center = new Vector3(0, 0, -1.5f);
        // The four themed projectile objects hang under a separate Render child, and RotationSpeed
        // of 180 around z is set on that render rather than on the ball that carries the box.
        var render = Build.Obj("Render", ball).AddComponent<SpikeBallProjectileRender>();
        render.MedievalThemeProjectile = Build.Obj("MedievalBall", render.gameObject);
        render.OrientalThemeProjectile = Build.Obj("OrientalShuriken", render.gameObject);
        render.OrientalThemeProjectile.AddComponent<SpikeBallShurikenBehavior>();
        render.OceanThemeProjectile = Build.Obj("OceanBall", render.gameObject);
        render.DesertThemeProjectile = Build.Obj("DesertBall", render.gameObject);
        // Only the medieval ball gets SpikeBall and only the oriental shuriken gets its own
        // behavior; the ocean and desert variants stay bare objects.
        render.MedievalThemeProjectile.AddComponent<SpikeBall>();
        render.RotationSpeed = new Vector3(0, 0, 180);
        var ballComponent = ball.AddComponent<SpikeBallProjectile>();
        ballComponent.projectile_render = render;
        ballComponent.velocity = 2;
        ballComponent.AimFactor = 1;
        // The towers are made after both projectiles, because MakeTower stores their transforms.
        tower = MakeTower("Tower", false, arrow.transform, ball.transform);
        tripleTower = MakeTower("TripleTower", true, arrow.transform, ball.transform);

        // The catapult's rock is thrown by its fire animation, one mesh and clip a theme.
        var catapultObject = Prop("Catapult", 0.5f, 0.5f, 2, 2);
        var catapultComponent = catapultObject.AddComponent<Catapult>();
        catapultComponent.shootDistance = 3;
        catapultComponent.shootSound = Build.Sound(catapultObject, "catapult");
        // The catapult keeps a direct link to the Building component that Prop added to the same
        // object.
        catapultComponent.BuildingComponent = catapultObject.GetComponent<Building>();
        foreach (string theme in themeNames)
        {
            // For Ocean this yields a child named OceanCatapult and the keys
            // OceanThemeCatapultMesh, OceanThemeCatapultFire and OceanThemeCatapultCustomRenderer.
            var mesh = Build.Obj(theme + "Catapult", catapultObject);
            var renderer = mesh.Look();
            var animation = mesh.AddComponent<Animation>();
            animation.clip = Build.Anim("fire", 1);
            // The event at 0.4 into the clip calls a method named fire on the mesh object that
            // holds the Animation, not on the catapult root. That is why CatapultFireHack sits on
            // the same mesh, holding a link to the catapult component.
            animation.clip.AddEvent(new AnimationEvent { time = 0.4f, functionName = "fire" });
            animation.AddClip(animation.clip, "fire");
            // Off, so the throw plays only when started and not when the mesh loads.
            animation.playAutomatically = false;
            mesh.AddComponent<CatapultFireHack>().catapult = catapultComponent;
            catapultComponent.Set(theme + "ThemeCatapultMesh", mesh);
            catapultComponent.Set(theme + "ThemeCatapultFire", animation);
            catapultComponent.Set(theme + "ThemeCatapultCustomRenderer", renderer);
        }
        // The rock is a child of the catapult prefab, so every copy of the catapult brings its own
        // rock.
        var rock = Build.Obj("Rock", catapultObject, 0, 0, 0);
        rock.Box(0.3f, 0.3f, 0.3f, true);
        rock.AddComponent<RockProjectile>().velocity = 3;
        catapult = catapultObject.transform;

        // Columns are the prefab name (also used as the message), the name shown for the normal
        // dragon, and the name shown for the water dragon. Only the white dragon row differs,
        // reading Blue fire for the water dragon.
        string[,] powerupTexts = {
            { "PowerupHealth", "Health", "Health" }, { "PowerupLife", "Full life", "Full life" },
            { "PowerupWhiteDragon", "White dragon", "Blue fire" }, { "PowerupShield", "Shield", "Shield" } };
        // The bound 4 is written twice and must equal the table's row count, so adding a row means
        // raising both. The array keeps table order: health, life, white dragon, shield.
        powerups = new Transform[4];
        for (int i = 0; i < 4; i++)
        {
            var go = Build.Asset(powerupTexts[i, 0], 0, 0, 14);
            go.layer = LayerMask.NameToLayer("Powerup");
            go.Box(0.4f, 0.4f, 0.4f, true);
            go.Look();
            go.AddComponent<AudioSource>().clip = Build.Clip("powerup");
            go.AddComponent<Prop>();
            var powerup = go.AddComponent<Powerup>();
            powerup.powerupMessage = powerupTexts[i, 0];
            powerup.PowerupNormalDragonName = powerupTexts[i, 1];
            powerup.PowerupWaterDragonName = powerupTexts[i, 2];
            powerups[i] = go.transform;
        }

        // The fire projectile sits on the Fire layer, which Layers() keeps from touching the
        // dragon and its shield. Dragon() reads this field, so it must be built first.
        var fireObject = Build.Asset("Fire", 0, 0, 0.3f);
        fireObject.layer = LayerMask.NameToLayer("Fire");
        fireObject.Box(0.3f, 0.3f, 0.3f, true);
        fireObject.AddComponent<FireProjectile>();
        fire = fireObject.transform;

        riverVariations = new Transform[2];
        for (int i = 0; i < 2; i++)
        {
            var variation = Build.Asset("RiverVariation" + (i + 1), 0, 0, 14);
            variation.Look();
            // Enum arithmetic: i = 0 gives RiverVariation1 and i = 1 gives the member one value
            // higher, so those two members must stay adjacent.
            variation.AddComponent<SetGameThemeMaterial>().ObjectType = SetGameThemeMaterial.ThemedObjectTypes.RiverVariation1 + i;
            variation.AddComponent<Prop>();
            riverVariations[i] = variation.transform;
        }
    }

    /// <summary>
    /// Loads one material per theme in themeNames order, named like "Desert props" for the slot
    /// props, so index i belongs to themeNames[i].
    /// </summary>
    static Material[] ThemeMaterials(string slot)
    {
        var materials = new Material[4];
        for (int i = 0; i < 4; i++) materials[i] = Build.Mat(themeNames[i] + " " + slot);
        return materials;
    }

    static void ThemeMaterialsObject()
    {
        var go = Build.Obj("ThemesMaterials");
        go.tag = "ThemesMaterialsSingleton";
        var singleton = go.AddComponent<ThemesMaterialsSingleton>();
        var props = ThemeMaterials("props");
        // Slots are filled by index: props[0] is the medieval material only because themeNames
        // starts with Medieval.
        singleton.TexturePacks = new ThemesMaterialsSingleton.ClassTexturePacks {
            MatMedievalTheme = props[0], MatOrientalTheme = props[1], MatOceanTheme = props[2], MatDesertTheme = props[3] };
        singleton.GroundMaterials = new ThemesMaterialsSingleton.ClassGroundMaterials();
        singleton.RiverVariations = new ThemesMaterialsSingleton.ClassRiverVariations();
        foreach (string theme in themeNames)
        {
            // For Desert this sets MatGroundDesertLeft to the material "Desert ground left", and
            // fills the three river keys MatDesertRiverMain, MatDesertRiverVariation1 and
            // MatDesertRiverVariation2.
            singleton.GroundMaterials.Set("MatGround" + theme + "Left", Build.Mat(theme + " ground left"));
            singleton.GroundMaterials.Set("MatGround" + theme + "Right", Build.Mat(theme + " ground right"));
            singleton.RiverVariations.Set("Mat" + theme + "RiverMain", Build.Mat(theme + " river"));
            singleton.RiverVariations.Set("Mat" + theme + "RiverVariation1", Build.Mat(theme + " river variation 1"));
            singleton.RiverVariations.Set("Mat" + theme + "RiverVariation2", Build.Mat(theme + " river variation 2"));
        }
        var backgrounds = ThemeMaterials("background");
        singleton.BackgroundMaterials = new ThemesMaterialsSingleton.ClassBackgrounds {
            MatMedievalBackground = backgrounds[0], MatOrientalBackground = backgrounds[1],
            MatOceanBackground = backgrounds[2], MatDesertBackground = backgrounds[3] };
    }

    static SetGameThemeMaterial Themed(string name, SetGameThemeMaterial.ThemedObjectTypes type, GameObject parent, float x, float y, float z)
    {
        // Returns the component rather than the object, and callers reach the object and transform
        // through it.
        var go = Build.Obj(name, parent, x, y, z);
        go.Look();
        var themed = go.AddComponent<SetGameThemeMaterial>();
        themed.ObjectType = type;
        return themed;
    }

    static Transform DragonMesh(GameObject dragon, string name, string texture, out SkinnedMeshRenderer skin)
    {
        // Builds one look of the dragon: a mesh object with Dying and DyingEnd clips that never
        // start on their own, and a Body child with a skinned renderer. For example, NormalDragon
        // gets the material "NormalDragon skin" made from the texture "red dragon". The renderer
        // comes back through out, so Dragon() can store it straight into a Dragon field.
        var mesh = Build.Obj(name, dragon);
        var animation = mesh.AddComponent<Animation>();
        animation.AddClip(Build.Anim("Dying", 1), "Dying");
        animation.AddClip(Build.Anim("DyingEnd", 1), "DyingEnd");
        animation.playAutomatically = false;
        skin = Build.Obj(name + "Body", mesh).AddComponent<SkinnedMeshRenderer>();
        skin.sharedMaterial = Build.Mat(name + " skin", Build.Tex(texture));
        return mesh.transform;
    }

    static ParticleEmitter DragonFire(GameObject dragon, string name)
    {
        // The emitter sits 0.3 ahead on z, with a look named after the object, such as "NormalFire
        // flame".
        var go = Build.Obj(name, dragon, 0, 0, 0.3f);
        go.Look(name + " flame");
        return go.AddComponent<ParticleEmitter>();
    }

    static Dragon Dragon()
    {
        // The player is a tagged root on the Dragon layer with a 0.4 box, a shield child,
        // microphone input, and a Dragon component that holds both dragon kinds' meshes, fire,
        // sounds and textures.
        var go = Build.Obj("Dragon");
        go.tag = "Dragon";
        go.layer = LayerMask.NameToLayer("Dragon");
        go.Box(0.4f, 0.4f, 0.4f, true);
        // A kinematic Rigidbody lets the physics engine report this object's contacts without
        // gravity or forces moving it.
        go.AddComponent<Rigidbody>().isKinematic = true;

        // The shield starts before the dragon hides it, as it keeps its planes' scale then.
        var shieldObject = Build.Obj("Shield", go);
        shieldObject.layer = LayerMask.NameToLayer("Shield");
        // The shield's box is 0.8, twice the dragon's size, on its own layer, which Layers() keeps
        // from hitting buildings and fire.
        shieldObject.Box(0.8f, 0.8f, 0.8f, true);
        shieldObject.AddComponent<AudioSource>();
        var shield = shieldObject.AddComponent<Shield>();
        shield.plane1 = Build.Obj("ShieldPlane1", shieldObject).transform;
        shield.plane1.gameObject.Look();
        shield.plane2 = Build.Obj("ShieldPlane2", shieldObject).transform;
        shield.plane2.gameObject.Look();
        shield.onSound = Build.Clip("shieldOn");
        shield.offSound = Build.Clip("shieldOff");
        shield.rotationVel = 90;

        go.AddComponent<Player>();
        var blow = go.AddComponent<MicrophoneBlowProcessor>();
        var microphone = Build.Obj("Microphone", go);
        microphone.AddComponent<AudioSource>();
        var handle = microphone.AddComponent<MicrophoneHandle>();
        // The blow processor is on the dragon root, and the handle on the Microphone child
        // receives it through this array.
        handle.MicrophoneProcessors = new MicrophoneProcessor[] { blow };

        var dragon = go.AddComponent<Dragon>();
        dragon.shunt = 1;
        dragon.fireVelocity = 4;
        // Reads the static fire prefab, so GamePlayPrefabs must have run before this scene is
        // built.
        dragon.fireProjectile = fire;
        dragon.shield = shieldObject;
        dragon.microphone_handler = handle;
        dragon.flameSound = Build.Sound(go, "flame");
        dragon.hitSound = Build.Sound(go, "hit");
        dragon.dieSound = Build.Clip("die");
        dragon.NormalDragonBreathSound = Build.Clip("breath");
        dragon.WaterDragonBreathSound = Build.Clip("waterBreath");
        // Each call fills the matching SkinnedMesh field through its out parameter.
        dragon.NormalDragonMesh = DragonMesh(go, "NormalDragon", "red dragon", out dragon.NormalDragonSkinnedMesh);
        dragon.WaterDragonMesh = DragonMesh(go, "WaterDragon", "water dragon", out dragon.WaterDragonSkinnedMesh);
        dragon.NormalDragonFire = DragonFire(go, "NormalFire");
        dragon.WaterDragonFire = DragonFire(go, "WaterFire");
        dragon.NormalDragonBlackTexture = Build.Tex("black dragon");
        dragon.NormalDragonWhiteTexture = Build.Tex("white dragon");
        dragon.WaterDragonWhiteTexture = Build.Tex("white water dragon");
        dragon.blueFlame = Build.Tex("blue flame");
        dragon.DragonHitColor = Color.red;
        // The black plane has no parent and sits at z -3. Its material is black with alpha 0, so
        // it starts fully transparent.
        dragon.blackPlane = Build.Obj("BlackPlane", null, 0, 0, -3);
        dragon.blackPlane.Look().sharedMaterial.color = new Color(0, 0, 0, 0);
        return dragon;
    }

    static GameObject Placeholder(string name, float x, float y)
    {
        // Pause-screen button spots, placed at z -3 and flattened to 0.1 deep.
        var go = Build.Obj(name, null, x, y, -3);
        go.transform.localScale = new Vector3(0.8f, 0.8f, 0.1f);
        go.Look();
        return go;
    }

    static void GamePlay()
    {
        Build.MainCamera(-4);
        ThemeMaterialsObject();
        // The hint starts before the dragon, which asks it whether play may start.
        var message = Build.Obj("Message", null, 0, 2);
        var hint = message.AddComponent<Hint>();
        hint.helpText = message.Text("");
        var dragon = Dragon();

        var controllerObject = Build.Obj("Controller");
        var controller = controllerObject.AddComponent<Controller>();
        controller.hint = hint;
        controller.towerPrefab = tower;
        controller.towerTriplePrefab = tripleTower;
        controller.catapultPrefab = catapult;
        controller.housePrefab = house;
        controller.treePrefab = trees;
        controller.powerupPrefab = powerups;
        controller.propsParent = Build.Obj("Props").transform;
        controller.MedievalThemeSettings = new Controller.ClassThemeSettings();
        controller.OrientalThemeSettings = new Controller.ClassThemeSettings();
        // Ocean hides both rows of side props and Desert has no river; Medieval and Oriental keep
        // the class defaults.
        controller.OceanThemeSettings = new Controller.ClassThemeSettings { ShowLeftSideProps = false, ShowRightSideProps = false };
        controller.DesertThemeSettings = new Controller.ClassThemeSettings { HasRiver = false };
        controller.SpikyBallInitialProbability = 0.1f;

        var scenery = Build.Obj("Scenery").AddComponent<SceneryPropsController>();
        var left = Build.Obj("LeftProps", scenery.gameObject);
        var right = Build.Obj("RightProps", scenery.gameObject);
        for (int i = 0; i < 2; i++)
        {
            // Two props per side, at x -2 and 2, with the second one 4 further along z.
            Themed("LeftProp" + i, SetGameThemeMaterial.ThemedObjectTypes.Props, left, -2, 0, 4 * i);
            Themed("RightProp" + i, SetGameThemeMaterial.ThemedObjectTypes.Props, right, 2, 0, 4 * i);
        }
        // Set returns the scenery component, which lets the two calls chain.
        scenery.Set("LeftSideProps", left).Set("RightSideProps", right);
        controller.Set("SceneryProps", scenery);

        var ground = Build.Obj("Ground");
        var grounds = ground.AddComponent<GroundThemesController>();
        grounds.GroundLeft = Themed("GroundLeft", SetGameThemeMaterial.ThemedObjectTypes.Ground, ground, -1.5f, -1, 5);
        grounds.GroundRight = Themed("GroundRight", SetGameThemeMaterial.ThemedObjectTypes.Ground, ground, 1.5f, -1, 5);
        grounds.GroundRiver = Themed("River", SetGameThemeMaterial.ThemedObjectTypes.RiverMain, ground, 0, -1, 5);
        // All three strips are stretched 20 along z and each gets a UVProp.
        foreach (var part in new[] { grounds.GroundLeft, grounds.GroundRight, grounds.GroundRiver })
        {
            part.transform.localScale = new Vector3(1, 1, 20);
            part.gameObject.AddComponent<UVProp>();
        }
        var river = grounds.GroundRiver.gameObject.AddComponent<RiverVariationBehaviour>();
        river.variations = riverVariations;
        // The ground UV behavior takes the left strip and the river as its middle. Both come from
        // the UVProp added in the loop above, so that loop must run first.
        var uv = ground.AddComponent<UVPropGroundBehavior>();
        uv.left_ground = grounds.GroundLeft.GetComponent<UVProp>();
        uv.middle_ground = grounds.GroundRiver.GetComponent<UVProp>();
        controller.Set("GroundThemesControl", grounds);

        var portal = Build.Obj("ChangeTheme").AddComponent<ChangeThemeAnimation>();
        // The portal sits at z 6 and starts from (0, 5, 12); the white fade sits at z -3, like the
        // other overlays.
        portal.PortalObject = Build.Obj("Portal", portal.gameObject, 0, 0, 6);
        portal.PortalObject.Look();
        portal.FadeWhiteObject = Build.Obj("FadeWhite", portal.gameObject, 0, 0, -3);
        portal.FadeWhiteObject.Look();
        portal.PortalObjectStartingPosition = Build.Obj("PortalStart", portal.gameObject, 0, 5, 12).transform;
        portal.PortalSound = Build.Sound(portal.gameObject, "portal");
        controller.ChangingThemeAnimation = portal;
        // The background is a themed object with no parent, placed at z 20.
        controller.Set("ThemedBackground", Themed("Background", SetGameThemeMaterial.ThemedObjectTypes.Background, null, 0, 0, 20));

        var meter = Build.Obj("LifeMeter", null, -2.8f, 4);
        meter.Look();
        var life = meter.AddComponent<LifeMeter>();
        life.dragon = dragon;
        // Three colors in the order green, yellow, red.
        life.colors = new[] { Color.green, Color.yellow, Color.red };
        life.DamageFeedbackRenderer = Build.Obj("DamageFeedback", null, 0, 0, -3).Look();

        var log = Build.Obj("LogHUD", null, 0, 3.5f);
        Build.Obj("LogText", log).Text("");
        log.AddComponent<LogHUD>();

        var pause = Build.Obj("PauseGUI").AddComponent<PauseGUI>();
        pause.pauseButtonPlaceholder = Placeholder("PausePlaceholder", 2.8f, 4.3f);
        pause.quitButtonPlaceholder = Placeholder("QuitPlaceholder", -1.5f, -1);
        pause.retryButtonPlaceholder = Placeholder("RetryPlaceholder", 1.5f, -1);
        pause.bigResumeButtonPlaceholder = Placeholder("ResumePlaceholder", 0, 1);
        pause.bg = Build.Tex("pause background");
        pause.pauseButtonTexture = Build.Tex("pause");
        pause.resumeButtonTexture = Build.Tex("resume");
        pause.quitButtonTexture = Build.Tex("quit");
        pause.retryButtonTexture = Build.Tex("retry");
        pause.bigResumeButtonTexture = Build.Tex("big resume");
        pause.buttonBgTexture = Build.Tex("button background");
        pause.sound = Build.Clip("tap");

        // gameplay names the music clip here, as menu does in MainMenu.
        Build.Obj("Music").AddComponent<BGSBehaviour>().clipName = "gameplay";
    }
}
