/*
 * Warning panel that hides its whole object tree when tapped; enable shows it again.
 */
using UnityEngine;

public class NoInternetWarningButton : MonoBehaviour {

	void OnTap() {
		disable();
	}
	public void enable() {
		gameObject.SetActiveRecursively(true);
	}
	public void disable() {
		gameObject.SetActiveRecursively(false);
	}
	
}
