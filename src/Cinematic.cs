using UnityEngine;

public class Cinematic : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
    {
	    
	}
	
	// Update is called once per frame
	void Update () 
    {
	    
	}

    /// <summary>
    /// Ends the cinematic early and loads the GamePlay scene.
    /// </summary>
    public void Complete()
    {
        animation.Stop();
        Application.LoadLevel("GamePlay");
    }
}
