using UnityEngine;

public class BootStrap : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// Logs the time since startup and the device ID, once per Start.
		Debug.Log("<<<<BOOTSTRAP APP>>>> ["+Time.realtimeSinceStartup+"]");
		Debug.Log("UNIQUEID ["+SystemInfo.deviceUniqueIdentifier+"]");
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
