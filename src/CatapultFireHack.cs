using UnityEngine;

public class CatapultFireHack : MonoBehaviour {

	public Catapult catapult;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Public entry point that forwards to the assigned catapult's FireRock.
	/// </summary>
	public void fire () {
		catapult.FireRock ();
	}
}
