using UnityEngine;

public class ButtonSound : MonoBehaviour {

	public AudioClip sound;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Plays the assigned clip through AudioManager on each tap.
	/// </summary>
	void OnTap() {
		AudioManager.PlaySFX(sound);
	}
}
