/*
 * Turns a scrolling prop into a burnable building. Start caches its original material, places a
 * score indicator above its collider and picks the point value for the current dragon. Burn works
 * once per life: it lights the flame, tints the material, plays sounds and adds the points to the
 * score. Update hands the object back to the controller once it passes the destroy line. Respawn
 * undoes both burning and release so the same object can be reused.
 */
using UnityEngine;

public class Building : MonoBehaviour 
{	
	[System.NonSerialized]
	public int points = 1;
	public int NormalDragonPoints = 1;
	public int WaterDragonPoints = 1;
	
	public ParticleEmitter flame;
	public Color burnColor; 
	public AudioSource setFire;
	public AudioSource fire;
	private bool burned;
	public Transform scoreIndicator;
	public float fadeTime = 2.0f;
	public Renderer customRenderer;
	[HideInInspector]
	public Controller controller;
	private Material originalShared;
    private Color originalColor;
    public bool released;
    private Transform scoreInd;
	
	/// <summary>
	/// Re-caches the material that Respawn restores. Call it after customRenderer is swapped, as
	/// the catapult does, or Respawn would put back the previous renderer's material.
	/// </summary>
	public void forceRendererRecalculation() {
		if (customRenderer == null) {
			originalShared = renderer.sharedMaterial;
		} else {
			originalShared = customRenderer.sharedMaterial;
		}
	}
	
	// Use this for initialization
	void Start () {
		if (customRenderer == null) {
			originalShared = renderer.sharedMaterial;
		} else {
			originalShared = customRenderer.sharedMaterial;
		}
		controller = (Controller) FindObjectOfType(typeof(Controller));
        scoreInd = Instantiate(scoreIndicator) as Transform;
		scoreInd.parent = transform;
		Vector3 pos = collider.bounds.center;
		// Places the indicator 0.30 units above the top of the collider, centred over it.
		pos.y = collider.bounds.max.y + 0.30f;
		scoreInd.position = pos;	
		setPointsValue();
	}
	
	// Update is called once per frame
	void Update () {
		if (!released) {
			if(transform.position.z < controller.destroyPositionZ) {
				Release();
			}
		}			
	}
	
	void Respawn () {
		gameObject.GetComponent<Prop>().enabled = true;
		if (customRenderer == null) {
			renderer.material = originalShared;
		} else {
			customRenderer.material = originalShared;
		}
		flame.emit = false;
		setFire.Stop();
		fire.Stop();
		burned = false;
		released = false;
	}
	
	void Release () {
		if (!released) {
			controller.ReleaseProp(transform);
			released = true;
			gameObject.GetComponent<Prop>().enabled = false;
			setFire.Stop();
			fire.Stop();
			flame.emit = false;
		} 
	}
	
	void Burn(Texture fireTexture) {
		if (burned) return;
		
		burned = true;
		
		// Fire!
		flame.emit = true;
		
		if (customRenderer == null) {
			// Writing material.color gives this renderer its own material instance; Respawn swaps
			// the cached shared material back in.
			renderer.material.color = burnColor;
		} else {
			customRenderer.material.color = burnColor;
		}
		
		AudioManager.PlaySFX(setFire);
		AudioManager.PlaySFX(fire);

		Score.Add("Points", points);
		// Counts negative burns: each one adds 1 to DarkScore, and any burn worth zero or more
		// resets it to 0.
		if (points < 0) {
			Score.Add("DarkScore", 1);
		} else {
			Score.Set("DarkScore", 0);
		}
        scoreInd.gameObject.SetActiveRecursively(true);
		scoreInd.SendMessage("SetAmount", points);
	}
	
	void setPointsValue() {
		switch (ThemeManager.getCurrentDragon()) {
			case DragonsTypes.NormalDragon:
				points = NormalDragonPoints;
			break;
			case DragonsTypes.WaterDragon:
				points = WaterDragonPoints;
			break;
		}
		// A building made after the black dragon came counts positive, as the others were made.
		if (Score.Get("BlackDragon") > 0)
			points = Mathf.Abs(points);
	}
}
