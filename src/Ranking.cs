using UnityEngine;

public class Ranking : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		// Only logs when the component starts. It has no other behaviour.
		Debug.Log("Ranking");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
}
