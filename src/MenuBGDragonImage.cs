/*
 * Shows the menu background for the selected dragon. It fades one background image in and the
 * other out, and enables only the matching flame emitters. Start does this for the dragon stored
 * in ThemeManager after checking that every reference is set. switchDragon repeats the same effect
 * for a dragon passed in, so the menu can change without reloading.
 */
using UnityEngine;

public class MenuBGDragonImage : MonoBehaviour {

	public GameObject MenuBGNormalDragon;
	public GameObject MenuBGWaterDragon;
	public ParticleEmitter MenuNormalDragonFlame;
    public ParticleEmitter MenuWaterDragonFlame;
    public ParticleEmitter MenuWaterDragonFlameSmoke;

	// Use this for initialization
	void Start () {
		// If any background or emitter is missing, an error is logged and nothing is faded or
		// changed.
		if (MenuBGNormalDragon == null || MenuBGWaterDragon == null) {
			Debug.LogError("Error [MenuBGDragonImage]: one or more background objects not set.");
		} 
        else if (MenuNormalDragonFlame == null || MenuWaterDragonFlame == null || MenuWaterDragonFlameSmoke == null)
        {
            Debug.LogError("Error [MenuBGDragonImage]: one or more particle emitters are not set.");
        }
        else {
            switch (ThemeManager.getCurrentDragon()) {
            case DragonsTypes.NormalDragon:
                // Both fades take 1 s with no delay, using easeOutExpo, so most of the change
                // happens early. Alpha 1 shows the selected dragon's image and alpha 0 hides the
                // other.
                iTween.FadeTo (MenuBGNormalDragon, iTween.Hash ("alpha", 1, "time",1f,"delay",0f,"easetype",iTween.EaseType.easeOutExpo));
                iTween.FadeTo (MenuBGWaterDragon, iTween.Hash ("alpha", 0, "time",1f,"delay",0f,"easetype",iTween.EaseType.easeOutExpo));
                MenuNormalDragonFlame.emit = true;
                MenuWaterDragonFlame.emit = false;
                // The smoke emitter is tied to the water dragon's flame and is on only when that
                // dragon is selected.
                MenuWaterDragonFlameSmoke.emit = false;
                break;
            case DragonsTypes.WaterDragon:
                iTween.FadeTo (MenuBGNormalDragon, iTween.Hash ("alpha", 0, "time",1f,"delay",0f,"easetype",iTween.EaseType.easeOutExpo));
                iTween.FadeTo (MenuBGWaterDragon, iTween.Hash ("alpha", 1, "time",1f,"delay",0f,"easetype",iTween.EaseType.easeOutExpo));
                MenuNormalDragonFlame.emit = false;
                MenuWaterDragonFlame.emit = true;
                MenuWaterDragonFlameSmoke.emit = true;
                break;
            }
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Same switch as Start but without the null checks.
	/// </summary>
	public void switchDragon(DragonsTypes dragon){
		// Any dragon value other than these two leaves the images and emitters unchanged.
		switch (dragon) {
		case DragonsTypes.NormalDragon:
			iTween.FadeTo (MenuBGNormalDragon, iTween.Hash ("alpha", 1, "time",1f,"delay",0f,"easetype",iTween.EaseType.easeOutExpo));
			iTween.FadeTo (MenuBGWaterDragon, iTween.Hash ("alpha", 0, "time",1f,"delay",0f,"easetype",iTween.EaseType.easeOutExpo));
            MenuNormalDragonFlame.emit = true;
            MenuWaterDragonFlame.emit = false;
            MenuWaterDragonFlameSmoke.emit = false;
			break;
		case DragonsTypes.WaterDragon:
			iTween.FadeTo (MenuBGNormalDragon, iTween.Hash ("alpha", 0, "time",1f,"delay",0f,"easetype",iTween.EaseType.easeOutExpo));
			iTween.FadeTo (MenuBGWaterDragon, iTween.Hash ("alpha", 1, "time",1f,"delay",0f,"easetype",iTween.EaseType.easeOutExpo));
            MenuNormalDragonFlame.emit = false;
            MenuWaterDragonFlame.emit = true;
            MenuWaterDragonFlameSmoke.emit = true;
			break;
		}
	}
}
