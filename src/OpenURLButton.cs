/*
 * Opens url when tapped. Start registers ButtonTouchProcessor at priority 100 and moves the object
 * onto the Button layer.
 */
using UnityEngine;

public class OpenURLButton : MonoBehaviour {
	public string url = string.Empty;
	private void Start() {
		TouchController.AddTouchProcessor( 100, typeof( ButtonTouchProcessor));
		gameObject.layer = LayerMask.NameToLayer("Button");
	}
	
	private void Update() {}
	
	private void OnTap() {
		Application.OpenURL( url);
	}
}
