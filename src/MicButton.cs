/*
 * Options button that switches between touch-and-blow and touch-only input, keeping its label in
 * step with the stored microphone setting.
 */
using UnityEngine;

public class MicButton : MonoBehaviour {
	
	private bool on = false;
	
	public bool On { 
		get { return on; }
	}

	// Use this for initialization
	void Start () {
		TextMesh text = GetComponentInChildren<TextMesh>();
		text.font = TextManager.GetDefaultFont(text.font);
		text.renderer.material = TextManager.GetDefaultFontMat(text.renderer.material);
		on = Options.IsMicEnabled();
		UpdateLabel();
	}
	
	// Update is called once per frame
	void Update () {

	}
	
	void OnTap() {
		Options.ToogleMicEnabled();
		UpdateLabel();
	}
	
	/// <summary>
	/// Re-reads Options instead of flipping on locally, so the label and On match whatever
	/// ToogleMicEnabled or DisableMic stored.
	/// </summary>
	private void UpdateLabel() {
		on = Options.IsMicEnabled();
		TextMesh text = GetComponentInChildren<TextMesh>();
		if (on) {
			text.text = TextManager.GetText("Touch and Blow");
		} else {
			text.text = TextManager.GetText("Touch Only");
		}
	}
	
	public void TurnOff() {
		Options.DisableMic();
		UpdateLabel();
	}
}
