/*
 * Plays iTween enter animations on its GameObject when the scene starts, and holds matching leave
 * and reset animations. Awake turns inspector values into what iTween needs. Relative offsets
 * become absolute targets. Start and end values, given as fractions of
 * TransitionManager.TransitionTime, become a delay and a duration in seconds. Start then may copy
 * the enter settings into the leave settings, and it launches the enter tweens. Move, rotate,
 * scale and fade each run as a separate tween with its own delay, duration and ease, so they can
 * overlap.
 */
using UnityEngine;

public class AnimatedElement : MonoBehaviour {
	
	/// <summary>
	/// When set, Start overwrites each leave setting with the matching enter setting, so leaving
	/// returns the object to the state it entered from.
	/// </summary>
	public bool leaveRevertEnter;
	
	public string __ENTER__________________________;

	public string ____Move_________________________e;
	public bool enterAnimateMoveEnabled;
	public bool enterAnimateMoveRelative;
	/// <summary>
	/// In the inspector, start and end times are fractions of the transition time; after Awake the
	/// start holds a delay and the end holds a duration, both in seconds.
	/// </summary>
	public float enterMoveStartTime;
	public float enterMoveEndTime;
	/// <summary>
	/// A world position, or an offset from the starting position when the relative flag is set; the
	/// other from and to vectors follow the same pattern.
	/// </summary>
	public Vector3 enterMoveFromPosition;
	public iTween.EaseType enterMoveEase;
	
	public string ____Rotate_______________________e;
	public bool enterAnimateRotateEnabled;
	public bool enterAnimateRotateRelative;
	public float enterRotateStartTime;
	public float enterRotateEndTime;
	/// <summary>
	/// Euler angles in degrees.
	/// </summary>
	public Vector3 enterRotateFromRotation;
	public iTween.EaseType enterRotateEase;
	
	public string ____Scale________________________e;
	public bool enterAnimateScaleEnabled;
	public bool enterAnimateScaleRelative;
	public float enterScaleStartTime;
	public float enterScaleEndTime;
	public Vector3 enterScaleFromScale;
	public iTween.EaseType enterScaleEase;
	
	public string ____Fade_________________________e;
	public bool enterAnimateFadeEnabled;
	public float enterFadeStartTime;
	public float enterFadeEndTime;
	public float enterFadeFromAlpha;
	public iTween.EaseType enterFadeEase;
	
	public string __LEAVE__________________________;
	
	public string ____Move_________________________l;
	public bool leaveAnimateMoveEnabled;
	public bool leaveAnimateMoveRelative;
	public float leaveMoveStartTime;
	public float leaveMoveEndTime;
	public Vector3 leaveMoveToPosition;
	public iTween.EaseType leaveMoveEase;
	
	public string ____Rotate_______________________l;
	public bool leaveAnimateRotateEnabled;
	public bool leaveAnimateRotateRelative;
	public float leaveRotateStartTime;
	public float leaveRotateEndTime;
	public Vector3 leaveRotateToRotation;
	public iTween.EaseType leaveRotateEase;
	
	public string ____Scale________________________l;
	public bool leaveAnimateScaleEnabled;
	public bool leaveAnimateScaleRelative;
	public float leaveScaleStartTime;
	public float leaveScaleEndTime;
	public Vector3 leaveScaleToScale;
	public iTween.EaseType leaveScaleEase;
	
	public string ____Fade_________________________l;
	public bool leaveAnimateFadeEnabled;
	public float leaveFadeStartTime;
	public float leaveFadeEndTime;
	public float leaveFadeToAlpha;
	public iTween.EaseType leaveFadeEase;
	
	/// <summary>
	/// Duration in seconds that ResetToOrigin uses for all three of its tweens; it is not scaled by
	/// the transition time.
	/// </summary>
	public float resetTime = 1f;
	public iTween.EaseType resetEase = iTween.EaseType.easeOutExpo;
	
	/// <summary>
	/// Captured in Awake before any tween runs, so these hold the object's placement as set in the
	/// scene.
	/// </summary>
	private Vector3 originalPosition;
	private Quaternion originalRotation;
	private Vector3 originalScale;
	void Awake () {
		originalPosition = transform.position;
		originalRotation = transform.rotation;
		originalScale = transform.localScale;
		
		// Relative offsets are resolved against the transform as it is at Awake, before the enter
		// tweens move it; rotation offsets are added to the Euler angles component by component.
		if (enterAnimateMoveRelative)
			enterMoveFromPosition = transform.position + enterMoveFromPosition;
		if (enterAnimateRotateRelative)
			enterRotateFromRotation = transform.rotation.eulerAngles + enterRotateFromRotation;
		if (enterAnimateScaleRelative)
			enterScaleFromScale = transform.localScale + enterScaleFromScale;
		if (leaveAnimateMoveRelative)
			leaveMoveToPosition = transform.position + leaveMoveToPosition;
		if (leaveAnimateRotateRelative)
			leaveRotateToRotation = transform.rotation.eulerAngles + leaveRotateToRotation;
		if (leaveAnimateScaleRelative)
			leaveScaleToScale = transform.localScale + leaveScaleToScale;
		
		// Example: with a transition time of 2, start 0.25 and end 0.75 give a delay of 0.5 s and
		// a duration of 2 × 0.75 − 0.5 = 1 s.
		float transitionTime = TransitionManager.TransitionTime;
		
		enterMoveStartTime *= transitionTime;
		enterRotateStartTime *= transitionTime;
		enterScaleStartTime *= transitionTime;
		enterFadeStartTime *= transitionTime;
		leaveMoveStartTime *= transitionTime;
		leaveRotateStartTime *= transitionTime;
		leaveScaleStartTime *= transitionTime;
		leaveFadeStartTime *= transitionTime;
		
		// End times are converted after the start times have been scaled, so the subtraction uses
		// the start in seconds.
		enterMoveEndTime = enterMoveEndTime*transitionTime - enterMoveStartTime;
		enterRotateEndTime = enterRotateEndTime*transitionTime - enterRotateStartTime;
		enterScaleEndTime = enterScaleEndTime*transitionTime - enterScaleStartTime;
		enterFadeEndTime = enterFadeEndTime*transitionTime - enterFadeStartTime;
		
		leaveMoveEndTime = leaveMoveEndTime*transitionTime - leaveMoveStartTime;
		leaveRotateEndTime = leaveRotateEndTime*transitionTime - leaveRotateStartTime;
		leaveScaleEndTime = leaveScaleEndTime*transitionTime - leaveScaleStartTime;
		leaveFadeEndTime = leaveFadeEndTime*transitionTime - leaveFadeStartTime;
	}
	void Start () {
		
		// This runs in Start, after Awake, so the copied times are already in seconds and the
		// copied targets are already absolute; the relative flags need no copying.
		if (leaveRevertEnter) {
			// Use enter and reverse
			
			leaveAnimateMoveEnabled = enterAnimateMoveEnabled;
			leaveMoveStartTime = enterMoveStartTime;
			leaveMoveEndTime = enterMoveEndTime;
			leaveMoveToPosition = enterMoveFromPosition;
			leaveMoveEase = enterMoveEase;
			
			leaveAnimateRotateEnabled = enterAnimateRotateEnabled;
			leaveRotateStartTime = enterRotateStartTime;
			leaveRotateEndTime = enterRotateEndTime;
			leaveRotateToRotation = enterRotateFromRotation;
			leaveRotateEase = enterRotateEase;
			
			leaveAnimateScaleEnabled = enterAnimateScaleEnabled;
			leaveScaleStartTime = enterScaleStartTime;
			leaveScaleEndTime = enterScaleEndTime;
			leaveScaleToScale = enterScaleFromScale;
			leaveScaleEase = enterScaleEase;
			
			leaveAnimateFadeEnabled = enterAnimateFadeEnabled;
			leaveFadeStartTime = enterFadeStartTime;
			leaveFadeEndTime = enterFadeEndTime;
			leaveFadeToAlpha = enterFadeFromAlpha;
			leaveFadeEase = enterFadeEase;
		} 
		
		EnterAnimation();
	}
	
	// Update is called once per frame
	void Update () {
		
		
	}
	
	
	private void EnterAnimation() {
		if (enterAnimateMoveEnabled) {
			// MoveFrom jumps the object to the given position and tweens it back to where it
			// currently is; the From calls for rotate, scale and fade work the same way.
			iTween.MoveFrom(this.gameObject, iTween.Hash("position", enterMoveFromPosition , "time", enterMoveEndTime, "delay", enterMoveStartTime, "easetype", enterMoveEase));
		}
		if (enterAnimateRotateEnabled) {
			iTween.RotateFrom(this.gameObject, iTween.Hash("rotation", enterRotateFromRotation , "time", enterRotateEndTime, "delay", enterRotateStartTime, "easetype", enterRotateEase));
		}		
		if (enterAnimateScaleEnabled) {
			iTween.ScaleFrom(this.gameObject, iTween.Hash("scale", enterScaleFromScale , "time", enterScaleEndTime, "delay", enterScaleStartTime, "easetype", enterScaleEase));
		}
		if (enterAnimateFadeEnabled) {
			iTween.FadeFrom(this.gameObject, iTween.Hash("alpha", enterFadeFromAlpha , "time", enterFadeEndTime, "delay", enterFadeStartTime, "easetype", enterFadeEase));
		}
	}
	
	private void LeaveAnimation() {
		if (leaveAnimateMoveEnabled) {
			// The To calls tween from the current state toward the leave targets, each after its
			// own delay.
			iTween.MoveTo(this.gameObject, iTween.Hash("position", leaveMoveToPosition , "time", leaveMoveEndTime, "delay", leaveMoveStartTime, "easetype", leaveMoveEase));
		}
		if (leaveAnimateRotateEnabled) {
			iTween.RotateTo(this.gameObject, iTween.Hash("rotation", leaveRotateToRotation , "time", leaveRotateEndTime, "delay", leaveRotateStartTime, "easetype", leaveRotateEase));
		}
		if (leaveAnimateScaleEnabled) {
			iTween.ScaleTo(this.gameObject, iTween.Hash("scale", leaveScaleToScale , "time", leaveScaleEndTime, "delay", leaveScaleStartTime, "easetype", leaveScaleEase));
		}
		if (leaveAnimateFadeEnabled) {
			iTween.FadeTo(this.gameObject, iTween.Hash("alpha", leaveFadeToAlpha , "time", leaveFadeEndTime, "delay", leaveFadeStartTime, "easetype", leaveFadeEase));
		}
		// The audio fade lasts until the latest channel ends, adding delay and duration for all
		// four channels, enabled or not; for example, move 0.5 + 1 and fade 0 + 2 give 2 s.
		if (this.audio != null) {
			// Max time the audio should take to leave
			iTween.AudioTo(this.gameObject, iTween.Hash("volume", 0f, "time", Mathf.Max(leaveMoveEndTime + leaveMoveStartTime, leaveRotateEndTime + leaveRotateStartTime, leaveScaleEndTime + leaveScaleStartTime, leaveFadeEndTime + leaveFadeStartTime)));
		}
	}
	/// <summary>
	/// Tweens straight back to the placement captured in Awake, with no delay; rotation is passed
	/// as Euler angles because iTween's rotation parameter takes a Vector3.
	/// </summary>
	private void ResetToOrigin() {
		iTween.MoveTo(this.gameObject, iTween.Hash("position", originalPosition , "time", resetTime, "easetype", resetEase));
		iTween.RotateTo(this.gameObject, iTween.Hash("rotation", originalRotation.eulerAngles , "time", resetTime, "easetype", resetEase));
		iTween.ScaleTo(this.gameObject, iTween.Hash("scale", originalScale , "time", resetTime, "easetype", resetEase));
	}
}
