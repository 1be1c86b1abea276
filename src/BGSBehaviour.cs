using UnityEngine;

/// <summary>
/// Starts background track clipName when the object starts; loop sets whether it repeats.
/// </summary>
public class BGSBehaviour : MonoBehaviour {
	
	public string clipName = "menu";
	public bool loop = true;
	
	// Use this for initialization
	void Start () {
		AudioManager.PlayBGS(clipName, loop);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
