/*
 * Scrolls the object's texture in step with the player's Velocity, so the surface seems to move
 * under the player.
 */
using UnityEngine;

public class UVProp : MonoBehaviour {
	public Player player;
	
	private float length;
	private float textureScale;
	private float lengthPerTexture;
		
	void Start () 
	{
		player = (Player)FindObjectOfType(typeof(Player));
	
		length = renderer.bounds.size.z;
		textureScale = renderer.material.mainTextureScale.y;
		lengthPerTexture = length / textureScale;
	
		Vector2 texcoord = renderer.material.mainTextureOffset;
		texcoord.y = 0f;
		renderer.material.mainTextureOffset = texcoord;
	}
	
	void Update () 
	{
		Vector2 offset = renderer.material.mainTextureOffset;
		
		// Distance over one texture repeat's length gives the offset step; for example, a 20-unit
		// mesh at scale 2 gives 10 units per repeat, so moving 5 units adds 0.5.
		offset.y += player.Velocity * Time.deltaTime / lengthPerTexture;
		offset.y -= (int)offset.y;
		renderer.material.mainTextureOffset = offset;
	}
}
