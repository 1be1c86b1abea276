/*
 * Drives the player's dragon: each frame it reads tilt, touch, mouse, arrow keys or microphone
 * blowing, slides the dragon sideways within a clamp, and while that input lasts it emits flame
 * particles and spawns fire projectiles from a reusable pool. Hit, HitRock, the Powerup methods
 * and BlackDragonMode change hp, textures and timers, which Update and UpdatePowerups then read.
 * Start must choose the emitter, textures and mesh for the current dragon type before anything
 * else uses them. On death it plays the dying animation, fades a black plane, then shows an
 * interstitial or loads the GameOver scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Dragon : MonoBehaviour {
	
	/// <summary>
	/// Maximum health. hp holds the current value, which Start copies from here and which powerups
	/// never raise above it.
	/// </summary>
	public float health = 100;
	private float hp;
	/// <summary>
	/// limits is the largest distance from x = 0 the dragon may reach on either side; shunt scales
	/// its per-second sideways speed in Update.
	/// </summary>
	public float limits = 0.4f, shunt = 0.1f;
	/// <summary>
	/// Used as the particle lifetime in StartFlame and as the energy handed to each fire projectile
	/// in Flame.
	/// </summary>
	public float fireEnergy = 2;
	public float fireVelocity = 1;
	public float DragonMovementMultiplier = 1;

	public bool useArrows = false;
	
	public Transform fireProjectile;
	/// <summary>
	/// Most recently spawned projectile. Flame waits until it has moved one projectile depth away
	/// before spawning the next, and ReleaseProjectile clears it.
	/// </summary>
	private Transform lastFireProjectile;
	
	public AudioSource flameSound;
	public AudioSource hitSound;
	public AudioClip dieSound;
	
	/// <summary>
	/// Flame state from the previous frame, so Update can tell the frame flaming starts from the
	/// frame it stops.
	/// </summary>
	private bool wasFlamming = false;
	private float flameVolume;
	bool fadeOutFlames = false;
	float fadeOutTimer = 0;
	
	/// <summary>
	/// Texture restored when the white-dragon powerup ends; BlackDragonMode replaces it so the
	/// black skin survives that powerup.
	/// </summary>
	Texture redDragon;
	Texture originalFlame;
	public Texture blueFlame;
	bool isWhiteDragon;
	float whiteDragonTTL;
	public float whiteDragonTime = 10;
	
	public GameObject shield;
	bool isShield;
	float shieldTTL;
	public float shieldTime = 10;
	
	/// <summary>
	/// Set on death when an ad may be shown; Update clears it when the interstitial is shown, so it
	/// is shown at most once.
	/// </summary>
	bool readyToPlayAdsWaitingAnimation = false;
	/// <summary>
	/// Tutorial steps: learnToFly is set in Start while the hint does not yet allow starting;
	/// moving clears it and sets learnToFire, which firing then clears.
	/// </summary>
	bool learnToFly = false;
	bool learnToFire = false;	
	/// <summary>
	/// Pool of inactive projectiles filled by ReleaseProjectile and drained by Flame before it
	/// instantiates new ones.
	/// </summary>
	List<Transform> projectiles = new List<Transform>();
	
//	/////////////   new dragon data  ************
	
	public Transform NormalDragonMesh;
	public ParticleEmitter NormalDragonFire;
	public Texture NormalDragonBlackTexture;
	public Texture NormalDragonWhiteTexture;
	public SkinnedMeshRenderer NormalDragonSkinnedMesh;
	public AudioClip NormalDragonBreathSound;

	public Transform WaterDragonMesh;
	public ParticleEmitter WaterDragonFire;
	public Texture WaterDragonWhiteTexture;
	public SkinnedMeshRenderer WaterDragonSkinnedMesh;
	public AudioClip WaterDragonBreathSound;
	
	
	private Material DragonMaterial;
	private Color OriginalDragonMaterialColor;
	public Color DragonHitColor;
	public float DragonHitEffectDuration = 0.25f;
	/// <summary>
	/// Seconds since the last hit tint began; while this is below DragonHitEffectDuration, Update
	/// fades the tint back to the original color.
	/// </summary>
	public float dragon_hit_effect_elapsed;
	/// <summary>
	/// The shield blink interval shrinks from the start value to the end value over the last
	/// ShieldBlinkLeftTime seconds of the shield.
	/// </summary>
	public float ShieldBlinkStartInterval = 0.5f;
	public float ShieldBlinkEndInterval = 0.1f;
	public float ShieldBlinkLeftTime = 3;
	float blinking_time_count = 0f;
	
	public bool RemoveUnusedData = true; // removing this data makes the mesh Editor-disrupting (if false)
	
	Shield shield_behavior;
	Transform current_mesh;
	ParticleEmitter current_particle_emitter;
	Texture blackDragon;
	Texture whiteDragon;
	
	GameObject skinnable_mesh;
	
	public float timeToWaitToShowAdsAfterDie = 1.0f;
	float timeToWaitToShowAdsAfterDieAcc;
	
	public GameObject blackPlane;
	
	public float timeToEnableBlackPlane = 1.0f;
	float timeToEnableBlackPlaneAcc;
	
	public MicrophoneHandle microphone_handler;
	MicrophoneBlowProcessor blow_processor;
	
	/// <summary>
	/// Set once by HitReaction; the death handling at the top of Update runs only while it is true.
	/// </summary>
	bool _dead;
	float deadAnimationTimeAcc;
	
	public bool dead { get { return _dead; } }
	
	///////////////////////////////////////////////////////
	
	void Start()
	{	
		// Starting at the full duration means no hit tint fades in during the first frames.
		dragon_hit_effect_elapsed = DragonHitEffectDuration;
		
		if(!GameObject.Find("Message").GetComponent<Hint>().AllowStart)
		{
			learnToFly = true;
		}
		else
		{
			learnToFly = false;
		}
		
		
		shield.SetActiveRecursively(false);
		
		
		//  acquire MicrophoneBlowProcessor component
		blow_processor = GetComponent<MicrophoneBlowProcessor>();
		if(blow_processor == null)
			Debug.LogError("Error [Dragon]: no MicrophoneBlowProcessor was found in this game object.");
		
		if(Options.IsMicEnabled())
		{
			if(microphone_handler == null)
				Debug.LogError("Error [Dragon]: no MicrophoneHandle component found in this game object.");
			else
			{
				microphone_handler.startListening();
				AudioListener.pause = true;
				AudioListener.pause = false;
			}
		}
		
		
		////////////////////////  new dragon system  *******************
		
		if(NormalDragonBreathSound == null || WaterDragonBreathSound== null)
		{
			Debug.LogError("Warning: one or more dragon breath audios have not been set.");
		}
		else
		{
			switch(ThemeManager.getCurrentDragon()) 
			{
				case DragonsTypes.NormalDragon:
				{
					flameSound.clip = NormalDragonBreathSound;
					break;
				}
				case DragonsTypes.WaterDragon:
				{
					flameSound.clip = WaterDragonBreathSound;
					break;
				}
			}
		}
		
		//////////
		
		flameVolume = AudioManager.IsMuteSFX() ? 0 : 1 * AudioManager.GetSFXVolume();
		
		hp = health;
		
		////////  new dragon system check ********************************
		if(NormalDragonMesh == null || WaterDragonMesh== null || NormalDragonSkinnedMesh == null  || WaterDragonSkinnedMesh == null
		 || NormalDragonBlackTexture == null || NormalDragonWhiteTexture == null || WaterDragonWhiteTexture == null ||
		  NormalDragonFire == null || WaterDragonFire == null)
		{
			Debug.LogWarning("Warning: one or more dragon properties have not been set.");
		}
		////////////////////////
		
		if(shield == null)
		{
			Debug.LogError("Error [Dragon]: Shield instance not set.",gameObject);
		}
		else
		{
			shield_behavior = shield.GetComponent<Shield>();
			if(shield_behavior == null)
			{
				Debug.LogError("Error [Dragon]: Shield instance does not have a Shield component.",gameObject);
			}
		}
		
		
		// Order matters: the emitter and mesh chosen here are read on the next two lines, and
		// DragonMaterial, used by Hit and Update, is assigned only in setDragonMesh.
		setParticleEmitter();
		setDragonsTextures();
		setDragonMesh();
		
		originalFlame = current_particle_emitter.renderer.material.mainTexture;
		redDragon = skinnable_mesh.renderer.material.mainTexture;
		
		// Preloads the interstitial under the same conditions, no water dragon bought and a
		// network connection, that the death sequence checks before showing it.
		if(!ThemeManager.boughtWaterDragon() && Application.internetReachability != NetworkReachability.NotReachable) 
		{
			AdMobStarter.instance.LoadInterstitial();
		}
	}
	
	/// <summary>
	/// Subtracts damage. A result below zero is clamped to zero without a tint; any other result
	/// restarts the hit tint. Death is decided 0.1 s later in HitReaction, and the Score reason is
	/// recorded as 0.
	/// </summary>
	void Hit(float damage) {
		hp -= damage;
		if(hp < 0)
			hp = 0;
		else
		{
			dragon_hit_effect_elapsed = 0;
			DragonMaterial.color = DragonHitColor;
		}
		StartCoroutine("HitReaction");
		Score.Set("Reason", 0);
	}
	/// <summary>
	/// Deals a third of maximum health, 33.3 of the default 100, and then overwrites the reason Hit
	/// recorded with 1.
	/// </summary>
	void HitRock() {
		Hit(health/3);
		Score.Set("Reason", 1);
	}
	
	/// <summary>
	/// After 0.1 s, either plays the hit sound or, if hp has reached zero, runs the death sequence;
	/// _dead keeps a later coroutine from running it again.
	/// </summary>
	IEnumerator HitReaction() {
		yield return new WaitForSeconds(0.1f);
		if(!_dead) {
			if(hp <= 0) {
				hp = 0;
				_dead = true;
				
				SendMessage("Die");
				AudioManager.PlaySFX(hitSound,dieSound);
				
				current_mesh.gameObject.animation.Play("Dying");
				
				// A non-kinematic body with a solid collider lets physics move the dying dragon.
				rigidbody.isKinematic = false;
				collider.isTrigger = false;
				
				// Start time of the Dying clip, which Update compares with the clip length to
				// switch to DyingEnd.
				deadAnimationTimeAcc = Time.time;
				
				Debug.Log("Die");
				if(ThemeManager.boughtWaterDragon()) {
					
					// Players who bought the water dragon, or who are offline, go straight to
					// GameOver; otherwise Update handles the ad after a delay.
					TransitionManager.GoToScene("GameOver");
				} else {
					if(Application.internetReachability != NetworkReachability.NotReachable) {
						readyToPlayAdsWaitingAnimation = true;
						timeToWaitToShowAdsAfterDieAcc = Time.time;
						timeToEnableBlackPlaneAcc = Time.time;
					} else {
						TransitionManager.GoToScene("GameOver");
					}
				}
			}
			else 
				AudioManager.PlaySFX(hitSound);
		}
	}
	
	/// <summary>
	/// Runs the death effects first, then returns early while hp is zero. Otherwise it applies the
	/// hit tint, powerup timers, input, movement, flame start and stop, sound fade-out and tutorial
	/// messages, in that order.
	/// </summary>
	void Update() {
		
		if(_dead) {
			// Black plane alpha grows with time since death, e.g. 0.5 s into a 1 s fade gives
			// alpha 0.5.
			blackPlane.renderer.material.color = new Color(0,0,0,(Time.time - timeToEnableBlackPlaneAcc) / timeToEnableBlackPlane);
			
			// After the wait, a loaded interstitial is shown once, with the pause GUI hidden and
			// audio muted; the infinite timestamp stops this check from passing again. If no ad is
			// loaded, the GameOver scene is loaded instead.
			if(Time.time - timeToWaitToShowAdsAfterDieAcc > timeToWaitToShowAdsAfterDie && 
				!ThemeManager.boughtWaterDragon() && Application.internetReachability != NetworkReachability.NotReachable) {
				if(AdMobStarter.instance.CheckInterstitialLoad() && readyToPlayAdsWaitingAnimation) {
					readyToPlayAdsWaitingAnimation = false;
					timeToWaitToShowAdsAfterDieAcc = float.PositiveInfinity;
					PauseGUI pg = FindObjectOfType(typeof(PauseGUI)) as PauseGUI;
					pg.gameObject.SetActive(false);
					AudioManager.Mute();
					AdMobStarter.instance.ShowInterstitial();
				}
				else {
					Application.LoadLevel("GameOver");
				}
			}
			// Once the Dying clip has run its full length, DyingEnd plays; the infinite timestamp
			// keeps it from restarting.
			if(Time.time - deadAnimationTimeAcc > current_mesh.gameObject.animation["Dying"].length) {
				current_mesh.gameObject.animation.Play("DyingEnd");
				Debug.Log("end animation");
				deadAnimationTimeAcc = float.PositiveInfinity;
			}
		}
		
		
		
		// While hp is zero, this restores the original color, stops flames and sound, and skips
		// all input.
		if(hp <= 0) {
			DragonMaterial.color = OriginalDragonMaterialColor;
			current_particle_emitter.emit = false;
			flameSound.Stop();
			return;
		}
		
		if(dragon_hit_effect_elapsed < DragonHitEffectDuration) {
			dragon_hit_effect_elapsed += Time.deltaTime;
			DragonMaterial.color = Color.Lerp(DragonHitColor,OriginalDragonMaterialColor,dragon_hit_effect_elapsed / DragonHitEffectDuration);
		}
		
		UpdatePowerups();
		
		Vector2 fireDirection = Vector2.zero;
		float sidesVelocity = 0;
		bool flamming = false;
		
		// Mobile: tilt steers, and touch or blowing fires. Desktop: arrow keys or mouse x steer,
		// and the mouse button or blowing fires.
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
			sidesVelocity = Input.acceleration.x * DragonMovementMultiplier;
			
			//      old mic code start          /////////////////////////////
			if(Options.IsMicEnabled() && blow_processor.isUserBlowing()) {
				flamming = true;
			}
			//      old mic code end            /////////////////////////////
			
			if(Input.touches.Length > 0) {
				// Only touch and mouse give a fire direction; blowing leaves it at zero, so the
				// flame goes straight ahead.
				fireDirection = Input.touches[0].position;
				flamming = true;
			}
			
		} else { // Computer
			if(useArrows) {
				sidesVelocity += Input.GetKey(KeyCode.RightArrow) ? 1 : 0;
				sidesVelocity -= Input.GetKey(KeyCode.LeftArrow) ? 1 : 0;
			} else {
				// Maps mouse x to -1..1 around the screen center before the multiplier, e.g. on a
				// 960 px screen x = 720 gives 0.5.
				sidesVelocity = 
						(Input.mousePosition.x - Screen.width/2f) / (Screen.width/2f) * DragonMovementMultiplier;
			}
			
			if(Options.IsMicEnabled()) {
				if(blow_processor.isUserBlowing()) {
					Debug.Log("Bloow");
					flamming = true;
				}
			}else {
				
			}
				
			if(Input.GetMouseButton(0)) {
				fireDirection = Input.mousePosition;
				flamming = true;
			}
						
		}
		
		// Moves sideways by sidesVelocity * shunt units per second and clamps to ±limits; with the
		// defaults and velocity 1 that is 0.1 units per second, capped at 0.4 from center.
		Vector3 position = transform.position;
		position.x += sidesVelocity * shunt * Time.deltaTime;
		position.x = Mathf.Min(limits,position.x);
		position.x = Mathf.Max(-limits, position.x);
		transform.position = position;
		
		if(flamming) {
			float angle = 0;
			// Only the water dragon aims. The dragon's x is mapped from -1..1 onto screen x, and
			// the angle comes from the pointer's horizontal offset over its height. E.g. a dragon
			// at x = 0 on a 960 px screen projects to 480; a touch at (720, 240) gives atan(1) =
			// 45°, so the velocity is about (0.71, 0, 0.71) times fireVelocity.
			if(ThemeManager.getCurrentDragon() == DragonsTypes.WaterDragon && fireDirection != Vector2.zero) {
				float playerUIProjection = (transform.position.x + 1.0f) / 2.0f * Screen.width;
				angle = Mathf.Atan((fireDirection.x - playerUIProjection) / (fireDirection.y));
			}
			Vector3 flameDirectionVelocity = new Vector3(Mathf.Sin(angle), 0, Mathf.Cos(angle)) * fireVelocity;
			// StartFlame runs only on the first flaming frame; Flame runs on every flaming frame
			// and spawns projectiles as spacing allows.
			if(!wasFlamming) 
				StartFlame(flameDirectionVelocity);
			Flame(flameDirectionVelocity);
		} else if (wasFlamming) 
			StopFlame();
		
		wasFlamming = flamming;
		
		// Fades the flame sound linearly over one second after StopFlame, e.g. 0.25 s in gives
		// 0.75 of the SFX volume, then stops it.
		if(fadeOutFlames) {
			fadeOutTimer += Time.deltaTime;
			if(fadeOutTimer >= 1) {
				flameSound.Stop();
				fadeOutFlames = false;
			} else
				flameSound.volume = AudioManager.IsMuteSFX() ? 0 : (1 - fadeOutTimer) * AudioManager.GetSFXVolume();
		}
		
		// This fire check runs before the move check, so firing in the same frame as the
		// qualifying move does not complete the fire step.
		if(learnToFire && flamming) {
			GameObject.Find("Message").SendMessage("DragonFired");
			learnToFire = false;
		}
		
		if(learnToFly && Mathf.Abs(sidesVelocity) >= 0.3f)
		{
			GameObject.Find("Message").SendMessage("DragonMoved");
			learnToFly = false;
			learnToFire = true;
		}
	}
	
	/// <summary>
	/// Ends expired powerups and blinks the shield near its end. The blink interval is lerped by
	/// the fraction of ShieldBlinkLeftTime remaining: with the defaults, 3 s left gives 0.5 s, 1.5
	/// s gives 0.3 s, and near 0 it gives 0.1 s.
	/// </summary>
	void UpdatePowerups() {
		
		if(isWhiteDragon && Time.time > whiteDragonTTL) {
			isWhiteDragon = false;
			skinnable_mesh.renderer.material.mainTexture = redDragon;
			current_particle_emitter.renderer.material.mainTexture = originalFlame;
		}
		
		if(isShield && Time.time > shieldTTL){ 
			isShield = false;
			// Shows the shield again, since blinking may have left it hidden, before telling it to
			// turn off.
			shield_behavior.Show();
			shield.SendMessage("TurnOff");
		}
		else if(isShield)
		{
			float time_left = shieldTTL - Time.time;
			if(time_left < ShieldBlinkLeftTime)
			{
				blinking_time_count += Time.deltaTime;
				if(blinking_time_count >= Mathf.Lerp (ShieldBlinkEndInterval, ShieldBlinkStartInterval, time_left/ShieldBlinkLeftTime))
				{
					shield_behavior.ToggleShow();
					blinking_time_count = 0;
				}
			}
		}
	}
	
	
	/// <summary>
	/// Spawns a projectile when none is tracked or when the last one has moved along z from the
	/// prefab's position by more than one collider depth, which spaces them end to end. It reuses
	/// the first pooled projectile if there is one, resets it with the velocity, copies the current
	/// flame texture and energy, and places it at the prefab position with the dragon's x. The
	/// layer follows the white-dragon state.
	/// </summary>
	void Flame(Vector3 velocity) {
		if(lastFireProjectile == null || lastFireProjectile.position.z - fireProjectile.position.z > fireProjectile.collider.bounds.size.z) {
			if(projectiles.Count == 0) {
				lastFireProjectile = Instantiate(fireProjectile) as Transform;
			} else {
				lastFireProjectile = projectiles[0];
				lastFireProjectile.gameObject.SetActiveRecursively(true);
				projectiles.Remove(lastFireProjectile);
			}
			
			lastFireProjectile.SendMessage("Respawn",velocity);

			/////
			
			current_particle_emitter.worldVelocity = velocity;
			FireProjectile fp = lastFireProjectile.GetComponent<FireProjectile>();
			fp.fireTexture = current_particle_emitter.renderer.material.mainTexture;
			fp.energy = fireEnergy;
			
			
			Vector3 p = fireProjectile.position;
			p.x = transform.position.x; 
			lastFireProjectile.position = p;
			if(isWhiteDragon)
				lastFireProjectile.gameObject.layer = LayerMask.NameToLayer("BlueFire");
			else	
				lastFireProjectile.gameObject.layer = LayerMask.NameToLayer("Fire");
		}
	}
	
	public void ReleaseProjectile(Transform projectile) {
		// A released projectile no longer moves, so it can't hold back the next one.
		if(projectile == lastFireProjectile)
			lastFireProjectile = null;
		projectile.gameObject.SetActiveRecursively(false);
		projectiles.Add(projectile);
	}
	
	/// <summary>
	/// Sets particle lifetime and direction, cancels any fade-out in progress, and restarts the
	/// flame sound at the volume computed in Start.
	/// </summary>
	void StartFlame(Vector3 velocity) {
		current_particle_emitter.maxEnergy = fireEnergy;
		current_particle_emitter.minEnergy = fireEnergy;
		current_particle_emitter.worldVelocity = velocity;
		current_particle_emitter.emit = true;
		
		fadeOutFlames = false;
		flameSound.enabled = false;

		flameSound.enabled = true;

		
		flameSound.volume = flameVolume;
		flameSound.Play();
	}
	
	/// <summary>
	/// Stops emission at once but only starts the sound fade-out, which Update finishes.
	/// </summary>
	void StopFlame() {
		current_particle_emitter.emit = false;
		
		fadeOutTimer = 0;
		fadeOutFlames = true;
	}
	
	/// <summary>
	/// Fraction of health left, e.g. 25 of 100 gives 0.25.
	/// </summary>
	public float GetHPPercent() {
		return hp / health;
	}
	
	/// <summary>
	/// Adds 20, capped at the maximum: 90 of 100 becomes 100.
	/// </summary>
	void PowerupHealth() {
		hp += 20;
		hp = Mathf.Min(hp, health);
	}
	
	void PowerupLife() {
		hp = health;
	}
	
	/// <summary>
	/// Swaps to the white skin and blue flame for whiteDragonTime seconds; calling it again during
	/// the powerup moves the expiry to that many seconds from now.
	/// </summary>
	void PowerupWhiteDragon() {
		isWhiteDragon = true;
		skinnable_mesh.renderer.material.mainTexture =  whiteDragon;
		current_particle_emitter.renderer.material.mainTexture = blueFlame;
		whiteDragonTTL = Time.time + whiteDragonTime;
	}
	
	/// <summary>
	/// Activates and shows the shield for shieldTime seconds; UpdatePowerups blinks it near the end
	/// and turns it off.
	/// </summary>
	void PowerupShield() {
		isShield = true;
		shield.SetActiveRecursively(true);
		shieldTTL = Time.time + shieldTime;
		shield_behavior.Show();
	}
	
	/// <summary>
	/// The water dragon has no black texture and is skipped. The event is logged only when the skin
	/// is not already black, and replacing redDragon keeps the black skin after the white powerup
	/// ends.
	/// </summary>
	void BlackDragonMode() {
		if(ThemeManager.getCurrentDragon() == DragonsTypes.WaterDragon)
			return;
		if(skinnable_mesh.renderer.material.mainTexture != blackDragon)
			LogEvents.logNormalDragonEasterEggActivation();
		redDragon = blackDragon;
		skinnable_mesh.renderer.material.mainTexture = blackDragon;
		Score.Set("BlackDragon", 1);
	}
	
	/// <summary>
	/// Picks the mesh for the current dragon type, optionally destroys the other one, and caches
	/// its material and color for the hit tint.
	/// </summary>
	private void setDragonMesh()
	{
		switch(ThemeManager.getCurrentDragon()) 
		{
			case DragonsTypes.NormalDragon:
			{
				current_mesh = NormalDragonMesh;
				skinnable_mesh = NormalDragonSkinnedMesh.gameObject;
				if(RemoveUnusedData)
				{
					Destroy(WaterDragonMesh.gameObject);
				}
				break;
			}
			case DragonsTypes.WaterDragon:
			{
				current_mesh = WaterDragonMesh;
				skinnable_mesh = WaterDragonSkinnedMesh.gameObject;
				if(RemoveUnusedData)
				{
					Destroy(NormalDragonMesh.gameObject);
				}
				break;
			}
		}
		
		DragonMaterial = skinnable_mesh.renderer.material;
		OriginalDragonMaterialColor = DragonMaterial.color;
		
		
		if(current_mesh == null)
		{
			Debug.LogError("Error [Dragon]: using null mesh for dragon.");
		}
	}
	
	private void setParticleEmitter()
	{
		switch(ThemeManager.getCurrentDragon()) 
		{
			case DragonsTypes.NormalDragon:
			{
				current_particle_emitter = NormalDragonFire;
				break;
			}
			case DragonsTypes.WaterDragon:
			{
				current_particle_emitter = WaterDragonFire;
				break;
			}
		}
		
		if(current_particle_emitter == null)
		{
			Debug.LogError("Error [Dragon]: using null particle emitter for dragon.");
		}
	}
	
	/// <summary>
	/// The water dragon sets only a white texture; blackDragon stays unassigned for it.
	/// </summary>
	private void setDragonsTextures()
	{
		switch(ThemeManager.getCurrentDragon()) 
		{
			case DragonsTypes.NormalDragon:
			{
				blackDragon = NormalDragonBlackTexture;
				whiteDragon = NormalDragonWhiteTexture;
				break;
			}
			case DragonsTypes.WaterDragon:
			{
				whiteDragon = WaterDragonWhiteTexture;
				break;
			}
		}
	}
}
