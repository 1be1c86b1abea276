/*
 * A sample component that builds an InternetConfig from inspector fields in Start. When the
 * on-screen button is pressed, it runs GetConfig as a coroutine and draws the decrypted text in a
 * box once the request reports done.
 */
using UnityEngine;
using System.IO;

public class InternetConfigSample : MonoBehaviour {
	/// <summary>
	/// Empty fields are only logged here; Start still builds the InternetConfig with them.
	/// </summary>
	void Awake(){
		if(
		    string.IsNullOrEmpty (URL) ||
	   	    string.IsNullOrEmpty (bundleIdentifier) ||
		    string.IsNullOrEmpty (password) ||
		    string.IsNullOrEmpty (bundleVersion)  )
			 Debug.LogError("EMPTY VALUES");
	}

	// Use this for initialization
	void Start () {
		iConfigSetup.URL = URL;
		iConfigSetup.bundleVersion = bundleVersion;
		iConfigSetup.bundleIdentifier = bundleIdentifier;
		iConfigSetup.password = password;
		iConfig = new InternetConfig (iConfigSetup);
	}
	
	public string URL = "http://demo.studio.example/cowboy/index.php";
	public string bundleIdentifier = "com.example.cowboy";
	public string bundleVersion = "1.0";
	public string password = "YOUR_CONFIG_PASSWORD";

	// Update is called once per frame
	void Update () {

	}

	Rect btn1 = new Rect (10, 10, 100, 50);
	Rect box1 = new Rect (5, 80, 600, 400);
	string  txtResult = string.Empty;
	void OnGUI(){
		if (GUI.Button (btn1, "Read Config")) {
			txtResult = string.Empty;
			// The coroutine runs on this MonoBehaviour, so it stops if the component is disabled
			// or destroyed.
			StartCoroutine ( iConfig.GetConfig ());
		}
		// Nothing is drawn until the first request has finished.
		if (iConfig.isDone) {
			// The stream reads once; later frames show the text kept from that read until the next press.
			if (txtResult == string.Empty)
				txtResult = new StreamReader(iConfig.config).ReadToEnd ();
			GUI.Box(box1,txtResult);
		}
	}

	InternetConfig iConfig;
	InternetConfigSetup iConfigSetup;
}
