/*
 * Forwards a tap to target as a SendMessage call named by message. ButtonTouchProcessor is
 * registered at the default priority, and the tap is skipped when target is null or message is
 * blank.
 */
using UnityEngine;

public class SendMessageButton : MonoBehaviour {
	public GameObject target = null;
	public string message;
	
	// Use this for initialization
	void Start () {
		gameObject.layer = LayerMask.NameToLayer("Button");
		TouchController.AddTouchProcessor( typeof( ButtonTouchProcessor));
	}
	
	void OnTap() {
		if (target != null && message.Trim() != string.Empty)
			target.SendMessage( message);
	}
}
