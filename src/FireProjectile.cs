/*
 * Moves a fire projectile along its velocity each frame and hands it back to the Dragon found in
 * Start once its lifetime ends; any trigger it touches gets a Burn message carrying fireTexture.
 */
using UnityEngine;

public class FireProjectile : MonoBehaviour { 
	
	public float energy = 3;
	
	private Vector3 velocity;
	public Texture fireTexture;
	
	private float ttl;
	
	private Dragon dragon;
	
	void Start () {
		dragon = (Dragon)FindObjectOfType(typeof(Dragon));
		velocity = Vector3.forward;
	}
	
	void Respawn(Vector3 vel)
	{
		velocity = vel;
		// With energy 3, a respawn at Time.time 10 is released once Time.time passes 13.
		ttl = Time.time + energy;
	}
	
	void Update () {
	
		Vector3 pos = transform.position;
        pos += velocity * Time.deltaTime;
        transform.position = pos;
	
		if(ttl < Time.time)
		{
			dragon.ReleaseProjectile(transform);
		}
	}
	
	void OnTriggerEnter(Collider other){
		other.gameObject.SendMessage("Burn", fireTexture, SendMessageOptions.DontRequireReceiver);
	}
}
