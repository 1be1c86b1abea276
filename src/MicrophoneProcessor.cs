/*
 * Base class for components that receive MicrophoneHandle's decibel and pitch histories each
 * frame. Subclasses override ProcessData, which does nothing by default.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class MicrophoneProcessor : MonoBehaviour {
	protected MicrophoneProcessor() {}
	
	// Propaga os dados.
	public virtual void ProcessData( List<float> db_list, List<float> pitch_list, float delta_time) {}
	
	//-----
	public static float LowPassFilter( float alpha, float peak_volume, float previous_result) {
		// Exponential smoothing. For example, alpha 0.2, peak 10 and previous 0 give 2; a higher
		// alpha follows new peaks faster.
		return alpha*peak_volume + (1-alpha)*previous_result;
	}
}
