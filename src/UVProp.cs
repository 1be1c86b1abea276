using UnityEngine;

public class UVProp : MonoBehaviour {
	public Player player;
	
	private float y;
	private float ty;
	private float incy;
		
	void Start () 
	{
		player = (Player)FindObjectOfType(typeof(Player));
	
		y = renderer.bounds.size.z;
		ty = renderer.material.mainTextureScale.y;
		incy = y / ty;
	
		Vector2 texcoord = renderer.material.mainTextureOffset;
		texcoord.y = 0f;
		renderer.material.mainTextureOffset = texcoord;
	}
	
	void Update () 
	{
		float v = player.Velocity;
		float t = v * Time.deltaTime;
		float s = t / incy;
		Vector2 d = renderer.material.mainTextureOffset;
		
		d.y += s;
		d.y -= (int)d.y;
		renderer.material.mainTextureOffset = d;
	}
}
