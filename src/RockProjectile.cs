/*
 * Moves a rock along negative world z at velocity units per second each frame and sends HitRock to
 * any Dragon-tagged collider its trigger touches.
 */
using UnityEngine;

public class RockProjectile : MonoBehaviour {
	
	public float velocity = 1; 
	
	public float fadeTime = .8f;
	
	void Start () {
		
	}
	
	void Shoot()
	{
		
	}
	
	void Update () {
		
		transform.Translate(-Vector3.forward * velocity * Time.deltaTime,Space.World);
		if (transform.position.z < Camera.main.transform.position.z)
		{
		}
	}
	
	void OnTriggerEnter (Collider other)
	{
		if(other.gameObject.CompareTag("Dragon"))
		{
			other.gameObject.SendMessage("HitRock", SendMessageOptions.DontRequireReceiver);
		}
	}
}
