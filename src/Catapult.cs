/*
 * Drives a themed catapult that sits on a building. At start it keeps only the mesh for the
 * current theme, points the Building component at that theme's renderer and hides the rock. Once
 * the catapult scrolls past shootDistance on z, Update plays the theme's fire animation a single
 * time. FireRock then launches the rock and plays the shot sound. Respawn clears the shot flag so
 * a reused catapult fires again.
 */
using UnityEngine;

public class Catapult : MonoBehaviour 
{
	public AudioSource shootSound;
	private bool shoot;
	private Transform rock;
	private Vector3 rockPos;
    public float shootDistance = -1.0f;
	
	// Just for removing the unused prefabs of all Themes
	public GameObject MedievalThemeCatapultMesh;
	public GameObject OrientalThemeCatapultMesh;
	public GameObject OceanThemeCatapultMesh;
	public GameObject DesertThemeCatapultMesh;
	public Animation MedievalThemeCatapultFire;
	public Animation OrientalThemeCatapultFire;
	public Animation OceanThemeCatapultFire;
	public Animation DesertThemeCatapultFire;
	public Renderer MedievalThemeCatapultCustomRenderer;
	public Renderer OrientalThemeCatapultCustomRenderer;
	public Renderer OceanThemeCatapultCustomRenderer;
	public Renderer DesertThemeCatapultCustomRenderer;
	public Building BuildingComponent;
	public bool RemoveUnusedData = true;

	// Use this for initialization
	void Start () {
		rock = GetComponentInChildren<RockProjectile>().transform;
		// Stores the rock's offset from the catapult in world axes, so FireRock can put the rock
		// back at the same spot after it has flown.
		rockPos = rock.position - transform.position;
		if (MedievalThemeCatapultMesh == null || 
			OrientalThemeCatapultMesh == null || 
			OceanThemeCatapultMesh == null || 
			DesertThemeCatapultMesh == null )
		{
			Debug.LogError("Error [CatapultSkin]: not all meshes for catapult have been set.");	
		}

		setCatapultMesh();
		setCatapultCustomRenderer();
		// Must follow setCatapultCustomRenderer so the Building caches the themed renderer's
		// material for its own Respawn.
		BuildingComponent.forceRendererRecalculation();
		Respawn();
	}
	
	// Update is called once per frame
	void Update () {
	   if (!shoot) {
			// With the default of -1.0, firing starts once the catapult's z drops below -1.0; the
			// shoot flag stops the animation from replaying on later frames.
			if (transform.position.z < shootDistance) {
				shoot = true;
				// A theme outside these four plays no animation, yet shoot stays set.
				switch (ThemeManager.getCurrentTheme()) {
					case Themes.Medieval:
						MedievalThemeCatapultFire.Play();
					break;

					case Themes.Oriental:
						OrientalThemeCatapultFire.Play();
					break;

					case Themes.Ocean:
						OceanThemeCatapultFire.Play();
					break;

					case Themes.Desert:
						DesertThemeCatapultFire.Play();
					break;
				}
			}
		}
	}
	
	void Respawn () {
		shoot = false;
		rock.gameObject.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// Public so other components can trigger the launch; CatapultFireHack.fire forwards to it.
	/// </summary>
	public void FireRock () {
		rock.gameObject.SetActiveRecursively(true);
		rock.position = transform.position + rockPos;
		rock.SendMessage("Shoot");
		
		AudioManager.PlaySFX(shootSound);
	}

	private void setCatapultMesh() {
		switch (ThemeManager.getCurrentTheme()) {
			case Themes.Medieval:
				// With RemoveUnusedData off, all four meshes stay in place.
				if (RemoveUnusedData) {
					Destroy(OrientalThemeCatapultMesh.gameObject);
					Destroy(OceanThemeCatapultMesh.gameObject);
					Destroy(DesertThemeCatapultMesh.gameObject);
				}
			break;

			case Themes.Oriental:
				if (RemoveUnusedData) {
					Destroy(MedievalThemeCatapultMesh.gameObject);
					Destroy(OceanThemeCatapultMesh.gameObject);
					Destroy(DesertThemeCatapultMesh.gameObject);
				}
			break;

			case Themes.Ocean:
				if (RemoveUnusedData) {
					Destroy(MedievalThemeCatapultMesh.gameObject);
					Destroy(OrientalThemeCatapultMesh.gameObject);
					Destroy(DesertThemeCatapultMesh.gameObject);
				}
			break;

			case Themes.Desert:
				if (RemoveUnusedData) {
					Destroy(MedievalThemeCatapultMesh.gameObject);
					Destroy(OrientalThemeCatapultMesh.gameObject);
					Destroy(OceanThemeCatapultMesh.gameObject);
				}
			break;
		}
	}

	private void setCatapultCustomRenderer() {
		switch (ThemeManager.getCurrentTheme()) {
			case Themes.Medieval:
				BuildingComponent.customRenderer = MedievalThemeCatapultCustomRenderer;
			break;

			case Themes.Oriental:
				BuildingComponent.customRenderer = OrientalThemeCatapultCustomRenderer;
			break;

			case Themes.Ocean:
				BuildingComponent.customRenderer = OceanThemeCatapultCustomRenderer;
			break;

			case Themes.Desert:
				BuildingComponent.customRenderer = DesertThemeCatapultCustomRenderer;
			break;
		}
	}
}
