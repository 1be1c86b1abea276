/*
 * Counts time from Start and, once delay seconds have passed, loads the scene named nextScene.
 */
using UnityEngine;

public class SpashBehaviour : MonoBehaviour {
	
	private float timer = 0f;
	public float delay = 1f;
	public string nextScene = "Opening"; // nome da cena que deve abrir
	
	void Start ()
	{
		 timer = 0;
	}
	
	void Update ()
	{
		timer += Time.deltaTime;
		
		if (timer >= delay)
		{
			Application.LoadLevel(nextScene);
		}
	}
}
