/*
 * Starts a Flurry session in Start with the key that matches the build platform: the iPhone key on
 * iOS, the Android key on Android and an empty string in the editor.
 */
using UnityEngine;

public class FlurryManagerZalvedor : MonoBehaviour {
	
	public string apiKeyIphone;
	public string apiKeyAndroid;
	
	private string apiKey;
	// Use this for initialization
	void Start () {
		PlataformTarget actualTarget = PlataformManager.getPlataformTarget();
		
		switch(actualTarget)
		{
			case PlataformTarget.IOS:
					apiKey = apiKeyIphone;
					break;
			case PlataformTarget.ANDROID:
					apiKey = apiKeyAndroid;
					break;
			
			case PlataformTarget.EDITOR:
					apiKey = string.Empty;
					break;
		}
		
		FlurryBindingZalvedor.startSession(apiKey);	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
