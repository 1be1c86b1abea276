/*
 * Runs a portal transition as a small state machine driven from Update. StartGrowing shows a
 * portal that flies in from a marker transform and grows, while a white overlay fades in over the
 * last third of the time. StartReducing hides the portal and fades the overlay back out. Start
 * caches the overlay material and the portal's scene position and scale, which become the end
 * values of the grow, so Start must run before StartGrowing.
 */
using UnityEngine;

public class ChangeThemeAnimation : MonoBehaviour {

	public	GameObject	PortalObject					= null;
	public	GameObject	FadeWhiteObject					= null;
	private	Material	FadeWhiteMaterial 				= null;
	private	Transform	PortalObjectTransform 			= null;
	private	Vector3		PortalObjectOriginalSize;
	public	Transform	PortalObjectStartingPosition	= null;
	private	Vector3		PortalObjectEndPosition;
	public	float		AnimationDuration				= 2.0f;
	private float		animation_duration_elapsed		= 0.0f;
	
	public enum AnimationStates {Growing, Grown, Reducing, Reduced};
	/// <summary>
	/// Starts as Reduced; Grown and Reduced do no work per frame.
	/// </summary>
	private AnimationStates	current_state				= AnimationStates.Reduced;
	
	public AnimationStates	CurrentState				{get{return current_state;}}
	
	public	AudioSource	PortalSound				 		= null;
	private bool		portal_sound_played				= false;
	// Use this for initialization
	void Start ()
	{
		FadeWhiteMaterial = FadeWhiteObject.renderer.material;
		PortalObjectTransform = PortalObject.transform;
		PortalObjectOriginalSize = PortalObjectTransform.localScale;
		PortalObjectEndPosition = PortalObjectTransform.position;
		
		PortalObject.SetActiveRecursively(false);
		FadeWhiteObject.SetActiveRecursively(false);
	}
	
	void Update ()
	{
		switch(current_state)
		{
		case AnimationStates.Growing:
			animation_duration_elapsed += Time.deltaTime;
			
			// Example: with a duration of 2 s the fade begins at 1.33 s and is half done at 1.67
			// s; Color.Lerp clamps the factor once the time passes the end.
			if(animation_duration_elapsed > AnimationDuration/1.5f)
			{
				FadeWhiteMaterial.color = Color.Lerp(new Color(0.3f,0.3f,1.0f,0), new Color(1,1,1,1), 
					(animation_duration_elapsed-AnimationDuration/1.5f)/(AnimationDuration-AnimationDuration/1.5f));
				
				if(!portal_sound_played)
				{
					AudioManager.PlaySFX(PortalSound);
					portal_sound_played = true;
				}
			}
			
			// Squaring the progress makes the portal start slowly and speed up toward its end
			// position, while the square root below makes it grow quickly at first.
			PortalObjectTransform.position
					= Vector3.Lerp(PortalObjectStartingPosition.position,
									PortalObjectEndPosition,
									(animation_duration_elapsed/AnimationDuration) * (animation_duration_elapsed/AnimationDuration));
			
			PortalObjectTransform.localScale
					= Vector3.Lerp(Vector3.zero,
									PortalObjectOriginalSize,
									Mathf.Sqrt(animation_duration_elapsed/AnimationDuration));
			
			if(animation_duration_elapsed >= AnimationDuration)
				current_state = AnimationStates.Grown;
			
			break;
		case AnimationStates.Reducing:
			
			animation_duration_elapsed += Time.deltaTime;
			
			FadeWhiteMaterial.color = Color.Lerp(new Color(1,1,1,1), new Color(1,1,1,0), animation_duration_elapsed/AnimationDuration);
			
			if(animation_duration_elapsed >= AnimationDuration)
			{
				current_state = AnimationStates.Reduced;
				FadeWhiteObject.SetActiveRecursively(false);
			}
			break;
		}
	}
	
	
	public void StartGrowing()
	{
		current_state = AnimationStates.Growing;
		animation_duration_elapsed = 0.0f;
		
		PortalObject.SetActiveRecursively(true);
		FadeWhiteObject.SetActiveRecursively(true);
		PortalObjectTransform.localScale = Vector3.zero;
		
		FadeWhiteMaterial.color = new Color(1,1,1,0);
		
		portal_sound_played = false;
	}
	
	public void StartReducing()
	{
		// The portal disappears at once; only the overlay fades.
		PortalObject.SetActiveRecursively(false);
		current_state = AnimationStates.Reducing;
		animation_duration_elapsed = 0.0f;
	}
}
