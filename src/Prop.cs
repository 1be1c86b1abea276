/*
 * Each frame after Update, moves the prop toward negative z by the player's velocity times frame
 * time, so it scrolls past as the player advances.
 */
using UnityEngine;

public class Prop : MonoBehaviour 
{
	private Player player = null;
	
	void Start () 
    {
        player = FindObjectOfType(typeof(Player)) as Player;
	}
	
	void LateUpdate () 
    {
		Vector3 position = transform.position ;
		position.z -= player.Velocity * Time.deltaTime ;
		transform.position = position ;
	}
}
