/*
 * Holds the store managers for both platforms. In Start it initialises Google in-app billing with
 * publicKeyAndroid on Android, logs a warning in the editor and does nothing on iOS.
 */
using UnityEngine;
using Prime31;

public class ShopManagerZalvedor : MonoBehaviour {
	
	public StoreKitManager storeKitManagerIphone;
	
	public GoogleIABManager inAppBillingManagerAndroid;
	public string publicKeyAndroid = "YOUR_GOOGLE_PLAY_LICENSE_PUBLIC_KEY";
	
		private PlataformTarget plataformUseToBuild;
	
	// Use this for initialization
	void Start () {
		plataformUseToBuild = PlataformManager.getPlataformTarget();
		
		switch(plataformUseToBuild)
		{
			case PlataformTarget.IOS:
					break;
			case PlataformTarget.ANDROID:
					Debug.Log("init Google IAB");
					GoogleIAB.init(publicKeyAndroid);
					break;
			case PlataformTarget.EDITOR:
					Debug.LogWarning("ShopManager don't work in PlataformEditor");
					break;
		}
	}
}
