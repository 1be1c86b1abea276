/*
 * Shows a shield as two planes spinning in opposite directions, and switches off any object that
 * enters its trigger. The planes start at zero scale. Each enable after the first grows them to
 * their scene scale over half a second with a sound. TurnOff shrinks them and deactivates the
 * object once the first plane's tween completes.
 */
using UnityEngine;

public class Shield : MonoBehaviour
{
	public Transform		plane1;
	public Transform		plane2;
	public AudioClip		onSound;
	public AudioClip		offSound;
	
	Vector3		originalScale;
	
	public float	rotationVel = 1.0f;
	
	bool			firstEnable = true;
	
	void	Start ()
	{
		originalScale = plane1.localScale;
		
		plane1.localScale = Vector3.zero;
		plane2.localScale = Vector3.zero;
	}
	
	void	Update ()
	{
		// Rotate the planes!
		plane1.Rotate(0.0f, 0.0f, rotationVel * Time.deltaTime, Space.Self);
		plane2.Rotate(0.0f, 0.0f, -rotationVel * Time.deltaTime, Space.Self);
	}
	
	void OnTriggerEnter(Collider other)
	{
		other.gameObject.SetActiveRecursively(false);
	}

	void	OnEnable ()
	{
		// The first OnEnable comes before Start, so it is skipped and the planes stay at the zero
		// scale that Start sets.
		if(!firstEnable)
		{
			iTween.ScaleTo(plane1.gameObject, originalScale, 0.5f);
			iTween.ScaleTo(plane2.gameObject, originalScale, 0.5f);
			
			AudioManager.PlaySFX(audio, onSound);
		}
		
		firstEnable = false;
	}
	
	void	TurnOff()
	{
		iTween.ScaleTo(plane2.gameObject, Vector3.zero, 0.5f);
		iTween.ScaleTo(plane1.gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.5f, "oncompletetarget", gameObject, "oncomplete", "CompleteTurnOff"));
		
		AudioManager.PlaySFX(audio, offSound);
	}
	
	void CompleteTurnOff()
	{
		gameObject.SetActiveRecursively(false);
	}


	public void Show ()
	{
		// Only the renderers change, so the trigger keeps working while hidden.
		plane1.renderer.enabled = true;
		plane2.renderer.enabled = true;
	}
	
	public void Hide ()
	{
		plane1.renderer.enabled = false;
		plane2.renderer.enabled = false;
	}
	
	public void ToggleShow ()
	{
		plane1.renderer.enabled = !plane1.renderer.enabled;
		plane2.renderer.enabled = !plane2.renderer.enabled;
	}
}
