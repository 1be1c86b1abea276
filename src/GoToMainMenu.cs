/*
 * On start, places the ad adapter prefab in the scene unless ThemeManager reports the water dragon
 * as bought.
 */
using UnityEngine;

public class GoToMainMenu : MonoBehaviour {
	public Transform AdWhirlAdapterPrefab;
	public Transform AdmobAdapterPrefab;
	public float Delay = 0.1f;
	private float current_delay;
	public string SceneName;

	// Use this for initialization
	void Start () {
		if(!ThemeManager.boughtWaterDragon())
			Instantiate(AdmobAdapterPrefab);
	}
	
	// Update is called once per frame
	void Update () {
	}
}
