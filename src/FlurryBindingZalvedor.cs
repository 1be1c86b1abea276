/*
 * Static front for Flurry analytics: starting a session and logging plain, timed and parameterised
 * events, each routed by the target PlataformManager reports. Android calls the Flurry plugin, the
 * editor writes a log line, and the iOS branches do nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class FlurryBindingZalvedor : MonoBehaviour
{
	// Flurry works better calling the function from native code
	// Call start session from iOS native side.

	public static void startSession (string apiKey)
	{
		PlataformTarget mPlataformTarget = PlataformManager.getPlataformTarget ();

		switch (mPlataformTarget) {

		case PlataformTarget.IOS:
			break;

		case PlataformTarget.ANDROID:
			FlurryAndroid.onStartSession (apiKey, true, true);
			break;

		case PlataformTarget.EDITOR:
			Debug.Log ("START FLURRY SESSION");
			break;
		}
	}

	/// <summary>
	/// Pass isTimed as true, then later call endTimedEvent with the same event name to close the
	/// timed event.
	/// </summary>
	public static void logEvent (string eventName, bool isTimed)
	{
		PlataformTarget mPlataformTarget = PlataformManager.getPlataformTarget ();

		switch (mPlataformTarget) {

		case PlataformTarget.IOS:
			break;

		case PlataformTarget.ANDROID:
			FlurryAndroid.logEvent (eventName, isTimed);
			break;

		case PlataformTarget.EDITOR:
			Debug.Log ("CALL LOG_EVENT - " + eventName + " " + isTimed);
			break;
		}
	}

	public static void endTimedEvent (string eventName, Dictionary<string, string> parameters)
	{
		PlataformTarget mPlataformTarget = PlataformManager.getPlataformTarget ();

		switch (mPlataformTarget) {

		case PlataformTarget.IOS:
			break;

		case PlataformTarget.ANDROID:
			FlurryAndroid.endTimedEvent (eventName);
			break;

		case PlataformTarget.EDITOR:
			Debug.Log ("CALL LOG_EVENT - " + eventName);
			break;
		}
	}

	public static void logEventWithParameters (string eventName, Dictionary<string, string> parameters, bool isTimed)
	{
		PlataformTarget mPlataformTarget = PlataformManager.getPlataformTarget ();

		switch (mPlataformTarget) {

		case PlataformTarget.IOS:
			break;

		case PlataformTarget.ANDROID:
			// The parameter dictionary goes to the plugin as given, along with the timing flag.
			FlurryAndroid.logEvent (eventName, parameters, isTimed);
			break;

		case PlataformTarget.EDITOR:
			// The editor log lists the name and timing flag but not the parameters.
			Debug.Log ("CALL LOG_EVENT_WITH_PARAMETERS - " + eventName + " " + isTimed);
			break;
		}
	}
}
