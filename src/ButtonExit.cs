using UnityEngine;

/// <summary>
/// Forwards the exit touch to Exit.OnTouchExit.
/// </summary>
public class ButtonExit : MonoBehaviour 
{
    // Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}
    void OnTouchExit()
    {
        Exit.OnTouchExit();
    }
}
