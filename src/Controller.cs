/*
 * Runs the endless gameplay loop. While playing, each frame ticks the score, spawns pooled props
 * at rising rates, raises player speed and the spiky-ball probability, and watches the score for a
 * theme change. A four-state machine goes from Playing to StartingToChangeTheme, where a coroutine
 * waits for towers and catapults to pass destroyPositionZ and for the grow animation to finish. It
 * then moves to ChangingTheme, where LateUpdate clears props, applies a random new theme and
 * starts shrinking, and to FinishingChangingTheme, which returns to Playing once the animation is
 * reduced. Props are pooled per prefab in stack, and ReleaseProp puts them back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Controller : MonoBehaviour {
    public Hint hint;
    /// <summary>
    /// Score counter key that CheckBlackDragonMode compares with blackDragonModeTriggerSteps.
    /// </summary>
    public const string black_dragon_activation_string = "DarkScore";
    /// <summary>
    /// Each spawner below has a delay in seconds counted from initialTime, a frequency that grows
    /// by its velocity per second up to its max, and a private TTL holding the earliest time it may
    /// spawn again. Spawn reads and updates all of these.
    /// </summary>
    public Transform towerPrefab;
    public float towerSpawnStartTime = 5.0f;
    public float towerSpawnFrequency = 0.5f;
    public float towerSpawnMaxFrequency = 1.0f;
    public float towerSpawnFrequencyVelocity = 0.001f;
    private float towerSpawnTTL;
    public Transform towerTriplePrefab;
    private float towerTripleSpawnTTL;
    public float towerTripleSpawnStartTime = 5.0f;
    public float towerTripleSpawnFrequency = 0.5f;
    public float towerTripleSpawnMaxFrequency = 1.0f;
    public float towerTripleSpawnFrequencyVelocity = 0.001f;
    public Transform catapultPrefab;
    private float catapultSpawnTTL;
    public float catapultSpawnStartTime = 5.0f;
    public float catapultSpawnFrequency = 0.5f;
    public float catapultSpawnMaxFrequency = 1.0f;
    public float catapultSpawnFrequencyVelocity = 0.001f;
    public Transform housePrefab;
    private float houseSpawnTTL;
    public float houseSpawnStartTime = 1.0f;
    public float houseSpawnFrequency = 0.5f;
    public float houseSpawnMaxFrequency = 0.8f;
    public float houseSpawnFrequencyVelocity = 0.0005f;
    /// <summary>
    /// One tree prefab is picked at random on every call, and each prefab gets its own pool.
    /// </summary>
    public Transform[] treePrefab;
    public float treeSpawnStartTime = 0.0f;
    public float treeSpawnFrequency = 0.5f;
    public float treeSpawnMaxFrequency = 0.8f;
    public float treeSpawnFrequencyVelocity = 0.0001f;
    private float treeSpawnTTL;
    public Transform[] powerupPrefab;
    public float powerupSpawnStartTime = 30.0f;
    public float powerupSpawnFrequency = 0.1f;
    public float powerupSpawnMaxFrequency = 0.1f;
    public float powerupSpawnFrequencyVelocity;
    private float powerupSpawnTTL;

    public Transform propsParent;
    /// <summary>
    /// Computed in Start from the camera. The theme coroutine waits until every tower and catapult
    /// is at or behind this z.
    /// </summary>
    [System.NonSerialized]
    public float destroyPositionZ;

    [SerializeField] protected SceneryPropsController SceneryProps;
    [SerializeField] protected GroundThemesController GroundThemesControl;

    /// <summary>
    /// Per-theme switches that changeToTheme reads; the four fields below map one to one onto the
    /// Themes values.
    /// </summary>
    [System.Serializable]
    public class ClassThemeSettings
    {
        public bool ShowLeftSideProps = true;
        public bool ShowRightSideProps = true;
        public bool HasRiver = true;
    }

    public ClassThemeSettings MedievalThemeSettings;
    public ClassThemeSettings OrientalThemeSettings;
    public ClassThemeSettings OceanThemeSettings;
    public ClassThemeSettings DesertThemeSettings;

	public float PlayerInitialSpeed = 2;
    		public float PlayerMaxSpeed = 10;
		public float PlayerLowScoreAcceleration = 0.01f;
		public float PlayerNormalAcceleration = 0.03f;
		public float PlayerScoreSpeedFactor = 0.004f;
    public bool _PLAYER_SPEED______________________________;

      		public bool _SPIKY_BALL________________________________;
		/// <summary>
		/// Reset to the initial value in Start and rewritten on every playing frame in Update.
		/// </summary>
		public float SpikyBallCurrentProbability;
		public float SpikyBallInitialProbability;
		public float SpikyBallMaxProbability = 1.0f;
		public float SpikyBallAppearanceScore = 200.0f;
		public float SpikyBallAppearanceSpeed;
		public float SpikyBallScoreFactor = 0.0001f;
		public float SpikyBallSpeedFactor = 0.01f;

    public ChangeThemeAnimation ChangingThemeAnimation;
    [SerializeField] protected SetGameThemeMaterial ThemedBackground;

    private float ChangeThemeTimeCounter;

    /// <summary>
    /// Theme schedule with the defaults: changes happen at 500, then 1250 (+750), 2250 (+1000),
    /// 3500, 5000, and then every 1500 points, because the step grows by 250 until it reaches the
    /// max.
    /// </summary>
    public float ChangeThemeDeltaScoreMin = 500.0f;
    public float ChangeThemeDeltaScoreMax = 1500.0f;
    public float ChangeThemeScoreIncrement = 250.0f;
    private float LastChangedScore;
    private float NextScoreForChangingTheme;
	/// <summary>
	/// Fraction of accumulated_player_acceleration kept across a theme change. 1 keeps it all; 0
	/// drops speed to the initial value plus the score term.
	/// </summary>
	public float NewThemeSpeedMaintainedPct;

	public bool _SCORES____________________________________;
	/// <summary>
	/// Below this score, updatePlayerSpeed uses PlayerLowScoreAcceleration instead of the normal
	/// rate.
	/// </summary>
	public int LowScoreValue = 200;
	public float ScoreEarnedBySpeedFactor = 2.0f;


    // FSM
    private enum GameStates {
        Playing       = 0,
        StartingToChangeTheme = 1,
        ChangingTheme     = 2,
        FinishingChangingTheme = 3
    };

    private GameStates CurrentGameState;
    /// <summary>
    /// Seconds gathered toward the next once-per-second points award.
    /// </summary>
    private float score_last_time_earned;

    // End FSM
    private bool UserRestingGameplay = false;

    /// <summary>
    /// X of the last spawned prop; InstantiateProp steps it across the lane for each new prop.
    /// </summary>
    private float lastX;
    /// <summary>
    /// Released instances waiting for reuse, keyed by prefab; objToPrefab maps each instance back
    /// to its prefab so ReleaseProp can find the right pool.
    /// </summary>
    private Dictionary<Transform, List<Transform>> stack = new Dictionary<Transform, List<Transform>>();
    private Dictionary<Transform, Transform> objToPrefab = new Dictionary<Transform, Transform>();
    /// <summary>
    /// Every instance ever created, active or pooled, so the theme coroutine can scan them and
    /// deleteGameplayProps can destroy them.
    /// </summary>
    private List<GameObject> InstantiatedObjects = new List<GameObject>();
    /// <summary>
    /// Fraction of the full spawn width (2 × spawnRange[1]) that lastX moves per step.
    /// </summary>
    private float magicFactor = 0.38194445f;
    private float initialTime;
    private bool blackDragonMode = false;
    private Dragon dragon;
    private Player player;
    public int blackDragonModeTriggerSteps = 10;
    public float destroyDistance = 0.1f;
    /// <summary>
    /// Smallest and largest absolute x a prop may spawn at.
    /// </summary>
    public float[] spawnRange = { 0.1f, 1.0f };
    // Use this for initialization
    void Awake(){
        // Awake runs before any Start, so other components already see this starting theme in
        // their Start.
        if(ThemeManager.getCurrentDragon()==DragonsTypes.NormalDragon){
            ThemeManager.instance.CurrentTheme = Themes.Medieval;
        }
        else{
            ThemeManager.instance.CurrentTheme = Themes.Oriental;
        }
    }
    void Start() {
        // find dragon
        dragon = FindObjectOfType(typeof(Dragon)) as Dragon;

        // check if it is found
        if(dragon == null){
            Debug.LogError("Error[Controller]: no dragon found!!!!");
        }
        else{
            // Player speed is read and written through this component on the dragon's object.
            player = dragon.gameObject.GetComponent<Player>();
        }

        // log start
        Analytics.LogMatch();

        // reset score
        Score.Reset();
        // start at a random position
        lastX = UnityEngine.Random.Range(spawnRange[0], spawnRange[1]);
        // With int arguments, Random.Range returns 0 or 1, so the sign flips half the time; for
        // example, 0.6 may become -0.6.
        if(UnityEngine.Random.Range(0, 2) > 0){
            lastX = -lastX;
        }
        player.Velocity = PlayerInitialSpeed;
		SpikyBallCurrentProbability = SpikyBallInitialProbability;
		// The first change comes at ChangeThemeDeltaScoreMin. LastChangedScore starts at the same
		// value, so the first increment is built from it.
		NextScoreForChangingTheme = ChangeThemeDeltaScoreMin;
		LastChangedScore = NextScoreForChangingTheme;

        destroyPositionZ = Camera.main.transform.position.z - destroyDistance;
        LogEvents.logGameplayStart();
    }

    void Update() {
        switch (CurrentGameState){
            case GameStates.Playing:
                // Nothing spawns and no points are earned until hint.AllowStart is true.
                if (hint.AllowStart && !UserRestingGameplay) {
                    Score.UpdateTime(Time.deltaTime);
                    //spawn buildings
                    SpawnTower();
                    SpawnHouse();
                    SpawnTree();
                    SpawnTowerTriple();
                    SpawnCatapult();
                    SpawnPowerups();
                    CheckBlackDragonMode();
                    updatePlayerSpeed();
                    // The probability stays zero until both the score and the speed thresholds are
                    // met, and then it jumps straight to at least the initial value.
                    if (Score.Get() < SpikyBallAppearanceScore || player.Velocity < SpikyBallAppearanceSpeed)
                    {
                        SpikyBallCurrentProbability = 0.0f;
                    }
                    else if (SpikyBallCurrentProbability < SpikyBallInitialProbability)
                    {
                        SpikyBallCurrentProbability = SpikyBallInitialProbability;
                    }
                    else
                    {
                        // For example, with score 1000 and velocity 5 this is the initial value +
                        // 0.1 + 0.05, at most the maximum.
                        SpikyBallCurrentProbability = Mathf.Min(SpikyBallMaxProbability, SpikyBallInitialProbability + SpikyBallScoreFactor * Score.Get() + SpikyBallSpeedFactor * player.Velocity);
                    }

                    score_last_time_earned += Time.deltaTime;
                    // Awards points once per accumulated second; for example, velocity 4.3 gives
                    // (int)(4.3 × 2 + 1) = 9 points. Subtracting one second keeps any leftover
                    // time.
                    if (score_last_time_earned > 1.0f)
                    {
                        score_last_time_earned--;
                        Score.Add("Points", (int)(player.Velocity * ScoreEarnedBySpeedFactor + 1));
                    }
                }

            break;

            case GameStates.StartingToChangeTheme:

                // While waiting to change theme, only houses and trees keep spawning, so no new
                // towers or catapults appear. Score, speed and the other spawners pause.
                // ChangingTheme and FinishingChangingTheme spawn nothing.
                SpawnHouse();
                SpawnTree();

            break;
        }
    }

    void LateUpdate() {
        switch (CurrentGameState){
            case GameStates.Playing:
                // Check for the player's score to change the theme
                if (Score.Get("Points") >= NextScoreForChangingTheme)
                {
                    // The state is changed before the coroutine starts, so the next frame does not
                    // pass this check again and start a second coroutine.
                    CurrentGameState = GameStates.StartingToChangeTheme;
                    StartCoroutine(coroutineGoToChangingTheme());
                }
            break;

            case GameStates.StartingToChangeTheme:
                // Nothing on the update until a coroutine switches to the next state.
            break;

            case GameStates.ChangingTheme:
                bool scene_is_clean = true;
                if (scene_is_clean)
                {
                    // DELTA SCORE - The time has come to change the theme
                    float controller_score_delta = LastChangedScore + ChangeThemeScoreIncrement;

                    // Check to not present random extremely large numbers.
                    if (controller_score_delta > ChangeThemeDeltaScoreMax)
                    {
                        controller_score_delta = ChangeThemeDeltaScoreMax;
                    }
                    else
                    {
                        LastChangedScore = controller_score_delta;
                    }

                    // Set the score that the player must reach to rotate the scenario
                    NextScoreForChangingTheme += controller_score_delta;

					// Keeps only part of the time-based speed gain when the theme changes.
					accumulated_player_acceleration = accumulated_player_acceleration * NewThemeSpeedMaintainedPct;

                    // Clears all props and pools before the theme swap, so later spawns create
                    // fresh instances under the new theme.
                    deleteGameplayProps();

                    changeToTheme(randomNextTheme(ThemeManager.instance.CurrentTheme));

                    // Images need to be changed in the Render too
                    SceneryProps.ForceRecheckingTheme();
                    GroundThemesControl.ForceRecheckingTheme();
                    ThemedBackground.setToCurrentTheme();

                    // Best used when switching between screens such as a menu and actual game
                    // or between levels in the game
                    Resources.UnloadUnusedAssets();

                    System.GC.Collect();

                    // Run the animation to return the screen to its normal scale
                    ChangingThemeAnimation.StartReducing();
                    CurrentGameState = GameStates.FinishingChangingTheme;
                }
            break;

            case GameStates.FinishingChangingTheme:
                // Return the screen to its normal scale
                if (ChangingThemeAnimation.CurrentState == ChangeThemeAnimation.AnimationStates.Reduced)
                {
                    CurrentGameState = GameStates.Playing;
                }
            break;
        }
    }

    /// <summary>
    /// Runs once per theme change. It polls every 0.5 s until no tower or catapult is still ahead
    /// of destroyPositionZ, then starts the grow animation, waits frame by frame until it reports
    /// Grown, and hands over to ChangingTheme.
    /// </summary>
    private IEnumerator coroutineGoToChangingTheme()
    {
        bool can_change;
        do
        {
            // Wait until all the props are in the scene
            can_change = true;
            for (int i = 0; i < InstantiatedObjects.Count; i++)
            {
                var is_tower = InstantiatedObjects[i].GetComponent<Tower>();
                var is_catapult = InstantiatedObjects[i].GetComponent<Catapult>();
                if (is_tower != null || is_catapult != null)
                {
                    // A larger z means the object has not yet passed behind the camera line, so
                    // the change must wait.
                    if (InstantiatedObjects[i].transform.position.z > destroyPositionZ)
                    {
                        can_change = false;
                        break;
                    }
                }
            }

            // Wait until the condition is satisfied
            if (!can_change)
            {
                yield return new WaitForSeconds(0.5f);
            }
        } while (!can_change);

        // Run the animation to increase the open                
        ChangingThemeAnimation.StartGrowing();

        // Wait until fade out
        while(ChangingThemeAnimation.CurrentState != ChangeThemeAnimation.AnimationStates.Grown)
        {
            // Yielding 0 waits a single frame.
            yield return 0;
        }

        // There is nothing else to do during fade out
        CurrentGameState = GameStates.ChangingTheme;
    }

    /// <summary>
    /// Draws themes 0–3 until it gets one that differs from the current theme. Unless the water
    /// dragon was bought, Oriental is also rejected; for example, from Medieval without it, only
    /// Ocean or Desert can be returned.
    /// </summary>
    private Themes randomNextTheme(Themes CurrentTheme){
        Themes newTheme = Themes.Medieval;
        bool exit_loop = false;
        while(!exit_loop){
            int t = Random.Range(0,4);
            switch(t){
                case 0:
                newTheme = Themes.Medieval;
                break;
                case 1:
                newTheme = Themes.Oriental;
                break;
                case 2:
                newTheme = Themes.Ocean;
                break;
                case 3:
                newTheme = Themes.Desert;
                break;
            }
            if(newTheme != CurrentTheme){
                if((ThemeManager.boughtWaterDragon()) || (!ThemeManager.boughtWaterDragon() && newTheme!=Themes.Oriental)){
                    exit_loop = true;
                }
            }
        }
        return newTheme;
    }


    // Reloads the properties to adjust the scene to a new theme
    private void changeToTheme(Themes theme)
    {
        ClassThemeSettings theme_settings = null;

        switch (theme)
        {
            case Themes.Medieval:
                theme_settings = MedievalThemeSettings;
            break;

            case Themes.Oriental:
                theme_settings = OrientalThemeSettings;
            break;

            case Themes.Ocean:
                theme_settings = OceanThemeSettings;
            break;

            case Themes.Desert:
                theme_settings = DesertThemeSettings;
            break;
        }

        // Side props are switched on or off from the chosen theme's settings.
        if (theme_settings.ShowLeftSideProps)
        {
            SceneryProps.ActivateLeftSideProps();
        }
        else
        {
            SceneryProps.DeactivateLeftSideProps();
        }

        if (theme_settings.ShowRightSideProps)
        {
            SceneryProps.ActivateRightSideProps();
        }
        else
        {
            SceneryProps.DeactivateRightSideProps();
        }

        if (!theme_settings.HasRiver)
        {
            // Existing river variations are destroyed before new ones are disallowed, so none stay
            // on screen in a riverless theme.
            GroundThemesControl.destroyRiverVariations();
        }

        GroundThemesControl.AllowRiverVariations = theme_settings.HasRiver;

        ThemeManager.instance.CurrentTheme = theme;
    }

	/// <summary>
	/// Spawn start delays are measured from initialTime, which stays 0 until this runs.
	/// </summary>
	void GameStarted(){
	    // set initial time
	    initialTime = Time.time;

	}

    void CheckBlackDragonMode(){
        // Fires only once per run, because of the blackDragonMode flag, and never for the water
        // dragon. It makes every existing Building's points non-negative. The message uses
        // DontRequireReceiver, so it logs nothing if no handler exists.
        if(!blackDragonMode&&Score.Get(black_dragon_activation_string)>=blackDragonModeTriggerSteps&&ThemeManager.getCurrentDragon()!=DragonsTypes.WaterDragon){
            Building[] bb = FindObjectsOfType(typeof(Building)) as Building[];
            foreach(Building b in bb){
                b.points = Mathf.Abs(b.points);
            }
            blackDragonMode = true;
            dragon.gameObject.SendMessage("BlackDragonMode", SendMessageOptions.DontRequireReceiver);
        }
    }

    void SpawnPowerups(){
        // A random powerup prefab is picked on every call, even on frames when nothing spawns.
        Spawn(powerupSpawnStartTime, ref powerupSpawnTTL, powerupPrefab[UnityEngine.Random.Range(0, powerupPrefab.Length)], ref powerupSpawnFrequency, powerupSpawnMaxFrequency, powerupSpawnFrequencyVelocity);
    }
    void SpawnTower() {
        Spawn(towerSpawnStartTime, ref towerSpawnTTL, towerPrefab, ref towerSpawnFrequency, towerSpawnMaxFrequency, towerSpawnFrequencyVelocity);
    }

    void SpawnTowerTriple() {
        Spawn(towerTripleSpawnStartTime, ref towerTripleSpawnTTL, towerTriplePrefab, ref towerTripleSpawnFrequency, towerTripleSpawnMaxFrequency, towerTripleSpawnFrequencyVelocity);
    }

    void SpawnCatapult() {
        Spawn(catapultSpawnStartTime, ref catapultSpawnTTL, catapultPrefab, ref catapultSpawnFrequency, catapultSpawnMaxFrequency, catapultSpawnFrequencyVelocity);
    }

    void SpawnHouse() {
        Spawn(houseSpawnStartTime, ref houseSpawnTTL, housePrefab, ref houseSpawnFrequency, houseSpawnMaxFrequency, houseSpawnFrequencyVelocity);
    }

    void SpawnTree() {
        Spawn(treeSpawnStartTime, ref treeSpawnTTL, treePrefab[UnityEngine.Random.Range(0, treePrefab.Length)], ref treeSpawnFrequency, treeSpawnMaxFrequency, treeSpawnFrequencyVelocity);
    }

    /// <summary>
    /// Spawns once both the start delay and the TTL have passed, and sets the next TTL 0.5 /
    /// frequency seconds ahead. For example, frequency 0.5 means a spawn every 1 s, and 1.0 means
    /// every 0.5 s. A tower frequency rising at 0.001 per second takes 500 s to go from 0.5 to 1.0.
    /// </summary>
    void Spawn(float spawnStartTime, ref float spawnTTL, Transform prefab, ref float spawnFrequency, float spawnMaxFrequency, float spawnFrequencyVelocity) {
        if (Time.time - initialTime > spawnStartTime && Time.time > spawnTTL) {
            InstantiateProp(prefab);
            spawnTTL = Time.time + 0.5f / spawnFrequency;
        }
        // update the spawn frequency
        spawnFrequency = Mathf.Min(spawnMaxFrequency, spawnFrequency + Time.deltaTime * (spawnFrequencyVelocity));
    }

    /// <summary>
    /// Reuses the oldest pooled instance of the prefab or creates one, parents it to propsParent,
    /// and places it at the next x on the lane.
    /// </summary>
    void InstantiateProp(Transform prefab) {
        // verify if thers a stack
        if (!stack.ContainsKey(prefab))
        {
            // if not create it
            stack.Add(prefab, new List<Transform>());
        }
        // verify if it is empty
        Transform obj;
        List<Transform> propStack = stack[prefab];
        if (propStack.Count == 0)
        {
            // instantiate a new building
            obj = (Transform)Transform.Instantiate(prefab);
            // Only new instances are registered here; pooled ones were registered when first
            // created.
            objToPrefab.Add(obj, prefab);
            InstantiatedObjects.Add(obj.gameObject);
        }
        else
        {
            // get the first element
            obj = propStack[0];
            propStack.RemoveAt(0);
            // The position is reset to the prefab's before Respawn, so only x is changed below.
            obj.position = prefab.position;
            obj.SendMessage("Respawn");
        }
        // reposition the building
        obj.parent = propsParent;
        Vector3 newPos = obj.position;
        // With spawnRange {0.1, 1.0}, dist is about 0.7639. From lastX 0.5 it steps to 1.2639,
        // which is over 1 and wraps to -0.7361; that value is outside the ±0.1 band, so it is
        // used.
        float dist = (spawnRange[1] * 2) * magicFactor;
        do
        {
            lastX += dist;
            if (lastX > spawnRange[1])
            {
                lastX -= spawnRange[1] * 2;
            }
        } while (Mathf.Abs(lastX) < spawnRange[0]);
        newPos.x = lastX;
        obj.position = newPos;
        // verify black dragon mode
        if(blackDragonMode){
            // insuring that the towers are really positives points
            Building build = obj.GetComponent<Building>();
            if(build!=null){
                build.points = Mathf.Abs(build.points);
            }
        }
    }

    /// <summary>
    /// Returns an instance to its prefab's pool, and a second release of the same instance is
    /// ignored. The prop must have been created by InstantiateProp, since objToPrefab is indexed
    /// directly.
    /// </summary>
    public void ReleaseProp(Transform prop) {
        if (!stack[objToPrefab[prop]].Contains(prop))
        {
            stack[objToPrefab[prop]].Add(prop);
        }
    }

	float accumulated_player_acceleration = 0.0f;

	/// <summary>
	/// Speed is the initial value plus time-based acceleration plus a score term, capped at the
	/// max. For example, 2 + 0.5 + 1000 × 0.004 = 6.5.
	/// </summary>
	void updatePlayerSpeed(){
		if (Score.Get() < LowScoreValue) {
			accumulated_player_acceleration += PlayerLowScoreAcceleration*Time.deltaTime;
		} else {
			accumulated_player_acceleration += PlayerNormalAcceleration*Time.deltaTime;
		}
	    player.Velocity = PlayerInitialSpeed + accumulated_player_acceleration + Score.Get()*PlayerScoreSpeedFactor;
	    if (player.Velocity > PlayerMaxSpeed) {
	        player.Velocity = PlayerMaxSpeed;
	    }
	}

    /// <summary>
    /// Destroys every instance ever created, pooled ones included. Clearing the pools means
    /// InstantiateProp creates new objects afterwards.
    /// </summary>
    private void deleteGameplayProps()
    {
        int count = InstantiatedObjects.Count;
        for (int i = 0; i < count; i++ )
        {
            Destroy(InstantiatedObjects[i]);
        }
        InstantiatedObjects.Clear();
        stack.Clear();
    }
}
