/*
 * Holds inspector references to the iOS and Android Etcetera managers; Start reads the build
 * platform only to log a warning in the editor, and the iOS and Android cases do nothing.
 */
using UnityEngine;
using Prime31;

public class EtceteraManagerZalvedor : MonoBehaviour {
	public EtceteraManager etceteraManagerIphone;
	public EtceteraAndroidManager etceteraManagerAndroid;
	private PlataformTarget plataformUseToBuild;
	
	// Use this for initialization
	void Start () {
		plataformUseToBuild = PlataformManager.getPlataformTarget();
		
		switch(plataformUseToBuild)
		{
			case PlataformTarget.IOS:
					break;
			case PlataformTarget.ANDROID:
					break;
			case PlataformTarget.EDITOR:
					Debug.LogWarning("EtceteraManager don't work in PlataformEditor");
					break;
		}
	}
}
