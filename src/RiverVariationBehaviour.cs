/*
 * Spawns random decoration prefabs as children of a scrolling river and removes them once they
 * fall behind the player. In each LateUpdate, while AllowRiverVariations is set and the material's
 * vertical texture offset is below 0.005, one prefab from variations is instantiated at local y
 * 1.039 and tracked. Any tracked instance more than 5 units behind the player on z is destroyed.
 * destroyRiverVariations destroys every tracked instance and empties the list.
 */
using UnityEngine;
using System.Collections;

public class RiverVariationBehaviour : MonoBehaviour 
{
    public bool AllowRiverVariations = true;
	
	void Start () 
    {
        instantiatedVariations = new ArrayList();
        player = FindObjectOfType(typeof(Player)) as Player;
	}
	
	void LateUpdate () 
    {
        // The offset comes from sharedMaterial, so it is the value shared by every renderer that
        // uses this material.
        Vector2 offset = renderer.sharedMaterial.mainTextureOffset;
        if (AllowRiverVariations == true)
	        if ((offset.y == 0 || offset.y < 0.005f) )
	        {
                // Random.value in [0,1] maps to indexes 0 to Length-1; a value of exactly 0 takes
                // index 0.
                Transform variation = (Transform)Instantiate(variations[Mathf.Max(0, Mathf.CeilToInt(Random.value * variations.Length) - 1)]);
                instantiatedVariations.Add(variation);
                variation.parent = transform;
                variation.localPosition = new Vector3(variation.localPosition.x, 1.039f, variation.localPosition.z);
	        
	        }

        for (int i = 0; i < instantiatedVariations.Count; i++)
            if ((instantiatedVariations[i] as Transform).position.z < player.transform.position.z - 5)
            {
                Destroy((instantiatedVariations[i] as Transform).gameObject);
                instantiatedVariations.RemoveAt(i);
            }
	}

    public void destroyRiverVariations()
    {
        for (int i = 0; i < instantiatedVariations.Count; i++)
        {
            Destroy((instantiatedVariations[i] as Transform).gameObject);
        }
        instantiatedVariations.Clear();
    }


    public Transform[] variations;
    public Material riverMaterial;
    private Player player;
    private ArrayList instantiatedVariations;
}
