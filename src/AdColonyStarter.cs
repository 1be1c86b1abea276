/*
 * Keeps one object alive across scene loads and publishes it through the static instance field,
 * then in Start configures AdColony with the inspector's app version, the Android app ID and a
 * single Android zone.
 */
using UnityEngine;

public class AdColonyStarter : MonoBehaviour {

	public string appVersion;
	public string appIdAndroid;
	public string zoneStringAndroid;
	public string appIdIos;
	public string zoneStringIos;
	
	public static AdColonyStarter instance;
	
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
		instance = this;
	}
	
	void Start () {
		
		AdColony.Configure(
           appVersion, // arbitrary app version
           appIdAndroid, // ADC app ID
           new string[] { zoneStringAndroid } // zone ID
       	);
		Debug.Log("adColony start - appID: "+appIdAndroid+"   zoneString: "+zoneStringAndroid);
	}
	
}
