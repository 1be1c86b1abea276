/*
 * Tap target that opens a fixed store page URL; the touch enter and exit hooks are empty virtuals.
 */
using UnityEngine;

public class ObnoNexBehaviour : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}

	public virtual void OnTouchEnter() {
	}

	public virtual void OnTouchExit() {
	}
	
	public virtual void OnTap () {
		Application.OpenURL("https://market.android.com/details?id=br.com.obnonex.app&feature=search_result");
	}
}
