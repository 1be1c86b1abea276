/*
 * Switches the left and right groups of scenery props on and off, and refreshes the theme material
 * of each SetGameThemeMaterial found under them. Start collects those components once, so
 * ForceRecheckingTheme needs Start to have run with both groups assigned.
 */
using UnityEngine;

public class SceneryPropsController : MonoBehaviour {

	[SerializeField] protected	GameObject				LeftSideProps		= null;
	[SerializeField] protected	GameObject				RightSideProps		= null;

	private		SetGameThemeMaterial[]	LeftSideThemedObjects;
	private		SetGameThemeMaterial[]	RightSideThemedObjects;

	void Start () {
		// If either group is missing, the arrays stay null and only the error is logged.
		if(LeftSideProps == null || RightSideProps == null)
		{
			Debug.LogError("Error [SceneryPropsController]: one or more props list have not been set.", this.gameObject);
		}
		else
		{
			// get an array of all the themed objects
			LeftSideThemedObjects = LeftSideProps.GetComponentsInChildren<SetGameThemeMaterial>(true);
			// Collected once in Start, inactive ones included; props added later are not
			// rechecked.
			RightSideThemedObjects = RightSideProps.GetComponentsInChildren<SetGameThemeMaterial>(true);
		}
	}

	public void ActivateLeftSideProps()
	{
		LeftSideProps.SetActiveRecursively(true);
	}
	
	public void DeactivateLeftSideProps()
	{
		LeftSideProps.SetActiveRecursively(false);
	}
	
	public void ActivateRightSideProps()
	{
		RightSideProps.SetActiveRecursively(true);
	}
	
	public void DeactivateRightSideProps()
	{
		RightSideProps.SetActiveRecursively(false);
	}

	/// <summary>
	/// Calls each collected component in turn, left side first; inactive props are refreshed too,
	/// because they were collected along with the active ones.
	/// </summary>
	public void ForceRecheckingTheme () {

		int		i;
		int		numThemedObjects;
		
		numThemedObjects = LeftSideThemedObjects.Length;
		
		for(i = 0; i < numThemedObjects; i++)
		{
			LeftSideThemedObjects[i].setToCurrentTheme();
		}
		
		numThemedObjects = RightSideThemedObjects.Length;
		
		for(i = 0; i < numThemedObjects; i++)
		{
			RightSideThemedObjects[i].setToCurrentTheme();
		}
	}

}
