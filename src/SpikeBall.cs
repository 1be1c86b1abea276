using UnityEngine;

public class SpikeBall : MonoBehaviour {

	Vector3 inspector_euler_angles;	// Inspector Vector where ball lies
	
	// Use this for initialization
	void Start () {
		inspector_euler_angles = transform.eulerAngles;
	}
	
	// Update is called once per frame
	void Update () {
		// Reapplies the starting rotation every frame, overriding any rotation set elsewhere.
		transform.eulerAngles = inspector_euler_angles;
	}
}
