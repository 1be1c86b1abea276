using UnityEngine;

public class PrefDependent : MonoBehaviour {
	
	public string key = "PlayerPrefsKey";
	
	// Use this for initialization
	void Start () {
		if(PlayerPrefs.HasKey(key))
		{
			Destroy(gameObject);
		}
	}
	
	        // Update is called once per frame
	void Update () {
	
	}
}
