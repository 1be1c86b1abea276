/*
 * Keeps the left ground's texture offset equal to the middle ground's.
 */
using UnityEngine;


public class UVPropGroundBehavior : MonoBehaviour {
	public UVProp left_ground;
	public UVProp middle_ground;
	
	// Use this for initialization
	void Start () {
		if(left_ground == null || middle_ground == null)
			Debug.LogError("Error [UVPropGroundBehavior]: UVProp objects are not set.");
	}
	
	// Update is called once per frame
	void LateUpdate () {
		// LateUpdate runs after every Update, so this copies the offset UVProp has already
		// scrolled this frame.
		if(left_ground.renderer.sharedMaterial.mainTextureOffset.y != middle_ground.renderer.sharedMaterial.mainTextureOffset.y)
		{
			left_ground.renderer.sharedMaterial.mainTextureOffset = middle_ground.renderer.sharedMaterial.mainTextureOffset;
		}
	}
}
