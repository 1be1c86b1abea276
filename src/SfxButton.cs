/*
 * Options button for sound effects: a tap toggles the effects mute in AudioManager, and the label
 * shows Sfx OFF while muted and Sfx ON otherwise.
 */
using UnityEngine;

public class SfxButton : MonoBehaviour {

	private bool on = false;

	public bool MuteOn { 
		get { return on; }
	}

	// Use this for initialization
	void Start () {
		TextMesh text = GetComponentInChildren<TextMesh>();
		text.font = TextManager.GetDefaultFont(text.font);
		text.renderer.material = TextManager.GetDefaultFontMat(text.renderer.material);
		UpdateLabel();
	}

	// Update is called once per frame
	void Update () {

	}

	void OnTap() {
		AudioManager.ToggleMuteSFX();
		UpdateLabel();
	}

	/// <summary>
	/// Reads the mute state back from AudioManager so MuteOn and the label follow it even after
	/// TurnOff.
	/// </summary>
	private void UpdateLabel() {
		on = AudioManager.IsMuteSFX();
		TextMesh text = GetComponentInChildren<TextMesh>();
		if (on) {
			text.text = TextManager.GetText("Sfx OFF");
		} else {
			text.text = TextManager.GetText("Sfx ON");
		}
	}
	
	public void TurnOff() {
		AudioManager.MuteSFX();
		UpdateLabel();
	}
}
