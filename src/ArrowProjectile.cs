/*
 * Moves an arrow straight down in world space each frame, deactivates it once it passes behind the
 * main camera or hits a Dragon-tagged collider, and sends that collider Hit with the damage value.
 */
using UnityEngine;

public class ArrowProjectile : MonoBehaviour {
	public TrailRenderer trail_renderer;
	private int reset_trail_renderer;
	private int reset_trail_wait = 2;	// Trigger trailtimer after 2 frames
	private float trail_renderer_time; 
	
	public float velocity = 1; 
	public float damage = 20;
	
	public float fadeTime = .5f;
	
	void Start () {
		
	}
	
	void Update () {
		if(reset_trail_renderer > 0)
		{
			reset_trail_renderer--;
			
			if(reset_trail_renderer <= 0)
			{
				trail_renderer.time = trail_renderer_time;
			}
		}
		transform.Translate(-Vector3.up		 * velocity * Time.deltaTime,Space.World);
		if (transform.position.z < Camera.main.transform.position.z)
		{
			gameObject.SetActiveRecursively(false);
		}
	}
	
	void OnTriggerEnter (Collider other)
	{
		if(other.gameObject.CompareTag("Dragon"))
		{
			other.gameObject.SendMessage("Hit", damage, SendMessageOptions.DontRequireReceiver);
			gameObject.SetActiveRecursively(false);
		}
	}
	
	/// <summary>
	/// Sets the trail time to zero so the old trail clears, after saving the real value; Update
	/// puts it back after reset_trail_wait frames, which is 2 frames with the default.
	/// </summary>
	public void resetTrail()
	{
		trail_renderer_time = trail_renderer.time;
		trail_renderer.time = 0;
		reset_trail_renderer = reset_trail_wait;
	}
}
