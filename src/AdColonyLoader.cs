/*
 * On Start, fills in the app and zone identifiers, then configures AdColony with the app version
 * and that single zone; PerformButtonPressLogic later plays a video for the same zone only when
 * one is available.
 */
using UnityEngine;

public class AdColonyLoader : MonoBehaviour {
	
	public string appVersion = "1.0";

    /// <summary>
    /// Hidden from the Inspector because ConfigureZoneString overwrites this value at Start.
    /// </summary>
    [HideInInspector]
	public string appId = string.Empty;
    
    [HideInInspector]
    public string zoneString = string.Empty;
    
	public void Start () {
        
        // Must run before Configure, which reads appId and zoneString.
        ConfigureZoneString();
        
        AdColony.Configure( appVersion, appId, new string[] { zoneString } );
        
        Debug.Log("AdColony appID: "  + appId + "    zone: " + zoneString);
    }

	void Update () {}
    
    public void ConfigureZoneString()
    {
        appId = "YOUR_ADCOLONY_APP_ID";
        
        zoneString = "YOUR_ADCOLONY_ZONE_ID";
    }

	public void PerformButtonPressLogic() {
		if( AdColony.IsVideoAvailable(zoneString) ) {
			Debug.Log( gameObject.name + " triggered playing a video ad." );
			AdColony.ShowVideoAd( zoneString );
		}
		else {
			Debug.Log( gameObject.name + " tried to trigger playing an ad, but the video is not available yet." );
		}
	}
}
