/*
 * Forwards theme refreshes to the left, right and river ground pieces, and exposes the river's
 * variation controls through the RiverVariationBehaviour found in Start.
 */
using UnityEngine;

public class GroundThemesController : MonoBehaviour {

	public	SetGameThemeMaterial		GroundLeft				= null;
	public	SetGameThemeMaterial		GroundRight				= null;
	public	SetGameThemeMaterial		GroundRiver				= null;

	private RiverVariationBehaviour		RiverBehavior			= null;

	void Start ()
	{
		RiverBehavior = GroundRiver.GetComponent<RiverVariationBehaviour>();
	}

	public void ForceRecheckingTheme () {
		GroundLeft.setToCurrentTheme();
		GroundRight.setToCurrentTheme();
		// The broadcast reaches each component on the river object and its children that has
		// setToCurrentTheme.
		GroundRiver.BroadcastMessage("setToCurrentTheme", SendMessageOptions.DontRequireReceiver);
	}

	public bool AllowRiverVariations
	{
		get
		{
			return RiverBehavior.AllowRiverVariations;
		}
		set
		{
			RiverBehavior.AllowRiverVariations = value;
		}
	}

	public void destroyRiverVariations() {
		RiverBehavior.destroyRiverVariations();
	}
}
