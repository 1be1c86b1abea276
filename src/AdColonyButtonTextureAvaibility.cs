/*
 * Every frame, sets this object's material texture to show whether a video ad can play for the
 * zone read from AdColonyStarter.instance; offline and unavailable both show notAvaibleTexture.
 */
using UnityEngine;

public class AdColonyButtonTextureAvaibility : MonoBehaviour {

	public Texture2D avaibleTexture;
	public Texture2D notAvaibleTexture;
	
	void Update () {
		// Reachability is checked first, so offline devices never query AdColony for availability.
		if(Application.internetReachability != NetworkReachability.NotReachable) {
			string adColonyZoneToDisplayAdFor = AdColonyStarter.instance.zoneStringAndroid;
			if(AdColony.IsVideoAvailable(adColonyZoneToDisplayAdFor)) {
				renderer.material.mainTexture = avaibleTexture;
			}
			else {
				renderer.material.mainTexture = notAvaibleTexture;
			}
		}
		else {
			renderer.material.mainTexture = notAvaibleTexture;
		}
	}
}
