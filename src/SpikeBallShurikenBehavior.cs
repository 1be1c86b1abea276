using UnityEngine;

/// <summary>
/// Holds the shuriken's local yaw and roll at zero so it keeps only its x tilt.
/// </summary>
public class SpikeBallShurikenBehavior : MonoBehaviour 
{

	void Start () 
    {

	}
	
	void Update () 
    {
        // This is making the shuriken don't rotate with the object.
        transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, 0, 0);
	}
}
