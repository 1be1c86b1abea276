/*
 * Options button for background music: each tap toggles the background-sound mute in AudioManager,
 * and the label then shows Music OFF while muted and Music ON otherwise.
 */
using UnityEngine;

public class MusicButton : MonoBehaviour {
	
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
		AudioManager.ToggleMuteBGS();
		UpdateLabel();
	}
	
	private void UpdateLabel() {
		on = AudioManager.IsMuteBGS();
		TextMesh text = GetComponentInChildren<TextMesh>();
		if (on) {
			text.text = TextManager.GetText("Music OFF");
		} else {
			text.text = TextManager.GetText("Music ON");
		}
	}
	
	/// <summary>
	/// Mutes unconditionally rather than toggling, then refreshes the label.
	/// </summary>
	public void TurnOff() {
		AudioManager.MuteBGS();
		UpdateLabel();
	}
}
