/*
 * Records from a microphone into the attached AudioSource and measures loudness in decibels and
 * the dominant pitch every frame. It keeps short histories of both and hands them to each
 * MicrophoneProcessor. startListening must succeed before Update does anything, because Update
 * returns while the clip is null. The source plays muted, so its output can be analysed without
 * being heard.
 */
using UnityEngine;
using System.Collections.Generic;

public class MicrophoneHandle : MonoBehaviour {
	//! Variáveis de debug.
	public string TargetMicrophone;
	public bool RecordingLoop;
	public List<string> MicsList;
	
	public MicrophoneProcessor[] MicrophoneProcessors;
	
	//! Microfone.
	public int Frequency = 48000;
	public int SampleCount = 1024;
	
	//! Variáveis de análise.
	protected float rms_value;
	protected float db_value;
	protected float pitch_value;
	
	public float RefValue = 0.1f;
	public float ClampValue = 160f;
	
	public int RecordingLength = 10;
	public float RecordingThreshold = 0.02f;
	
	protected float[] samples;
	protected float[] spectrum;
	
	//! Gravação de dados.
	public int RecordedLength = 50;
	protected List<float> db_list;
	protected List<float> pitch_list;
	
	public void Awake() {
		samples = new float[ SampleCount];
		spectrum = new float[ SampleCount];
		db_list = new List<float>();
		pitch_list = new List<float>();
		MicsList = new List<string>();
		
		var mics = Microphone.devices;
		
		foreach (string s in mics) {
			MicsList.Add(s);
		}
	}
	
	float last_sample = 0.0f;
	
	public bool startListening() {
		//-----
		bool is_valid = false;
		
		// A null or empty name selects the default device; any other name must match one of the
		// listed devices.
		if (TargetMicrophone == null)
			is_valid = true;
		else
		if (TargetMicrophone == string.Empty) {
			is_valid = true;
		}
		
        for (int i = 0; i < MicsList.Count; i++) {
			if (TargetMicrophone == MicsList[i]) {
					is_valid = true;
			}
		}
		
		if (!is_valid) {
			Debug.LogError("Error: Invalid microphone name.");
			return false;
		}
		
		//-----
		int mincaps;
		int maxcaps;
		// Reads the device's supported frequency range so Frequency can be clamped into it.
		Microphone.GetDeviceCaps( TargetMicrophone, out mincaps, out maxcaps);
		// 0 and 0 mean the device takes any frequency.
		if (maxcaps > 0) Frequency = Mathf.Clamp(Frequency, mincaps, maxcaps);
		
		audio.loop = true;
		audio.playOnAwake = false;
		audio.mute = true;
		// Captures RecordingLength seconds of audio; with RecordingLoop set, recording wraps and
		// overwrites from the start.
		audio.clip = Microphone.Start( TargetMicrophone, RecordingLoop, RecordingLength, Frequency);
		
		//-----
		if (audio.clip == null) {
  			Debug.LogError("Error: Failed to start recording.");
			return false;
		}
		
		if (!Microphone.IsRecording(TargetMicrophone)) {
			Debug.LogError("Error: Microphone is not currently recording.");
			return false;
		}
		
		// Spins, blocking the main thread, until the microphone has written its first samples, so
		// playback doesn't begin on an empty clip.
		while (Microphone.GetPosition(TargetMicrophone) <= 0) {}
		
		audio.Play();
		
		return true;
	}
	
	void AnalyzeSound() {
		// Recupera os dados do trecho de áudio atual.
		audio.GetOutputData( samples, 0);
		
		// samples and spectrum are both allocated with SampleCount entries, so step works out to 1
		// and every sample is used.
		float sum = 0.0f;
		// Quantos dados desprezar de uma vez.
		var step = samples.Length / SampleCount > 0 ? samples.Length / SampleCount : 1;
		
		// Calcula a RMS com os dados selecionados.
		for (int i = 0; i < samples.Length; i += step)
			sum += samples[i] * samples[i];
		
		// Root mean square of the samples, the measure of loudness.
		rms_value = Mathf.Sqrt( (sum/SampleCount));
		
		// Recupera o valor em decibel e o limita.
		db_value = 20f * Mathf.Log10( rms_value / RefValue);
		
		// Decibels relative to RefValue: with RefValue 0.1, an RMS of 0.1 gives 0 dB and 0.01
		// gives -20 dB. Silence gives negative infinity, which the clamp raises to -ClampValue;
		// values above 0 are capped at 0.
		if (db_value < -ClampValue) db_value = -ClampValue;
		if (db_value > 0) db_value = 0;
		
		//-----
		// Recupera o espectro.
		audio.GetSpectrumData( spectrum, 0, FFTWindow.BlackmanHarris);
		
		// Encontra o maior sinal.
		float maxV = 0.0f;
		int maxN = 0;
		
		// Bins at or below RecordingThreshold are ignored. If none qualify, maxN stays 0 and the
		// pitch comes out as 0.
		for (int i = 0; i < SampleCount; i++) {
			if (spectrum[i] > maxV && spectrum[i] > RecordingThreshold) {
				maxV = spectrum[i];
				maxN = i;
			}
		}
		
		// Recupera a freq. com maior sinal.
		float freq = maxN;
		
		// Refines the peak position using the ratios of the neighbouring bins to the peak; this is
		// only possible when both neighbours exist.
		if (maxN > 0 && maxN < SampleCount-1) {
			var dL = spectrum[maxN-1] / spectrum[maxN];
			var dR = spectrum[maxN+1] / spectrum[maxN];
			// Just below, the bin becomes Hz over a 24000 Hz span. With SampleCount 1024, bin 10
			// gives 10 * 24000 / 1024 ≈ 234.4 Hz.
			freq += 0.5f * (dR*dR - dL*dL);
		}
		
		// Actualiza o valor.
		pitch_value = freq*24000f / SampleCount;
	}
	
	/// <summary>
	/// The oldest value is dropped only when Count already exceeds RecordedLength, so a list holds
	/// up to RecordedLength + 1 values, for example 51 with the default 50.
	/// </summary>
	void UpdateRecords( float val, List<float> record) {
		if (record.Count > RecordedLength)
			record.RemoveAt(0);
		
		record.Add(val);
	}
	
	public void Update() {
		//-----
		if (audio.clip == null) {
			return;
		}
		
		//-----
		if (!audio.isPlaying) {
			// Restarts playback if it stopped and skips analysis for that frame.
			audio.Play();
			return;
		}
		
		//-----
		AnalyzeSound();
		// The same list instances are passed to every processor, so processors see each other's
		// view of the history.
		UpdateRecords(db_value, db_list);
		UpdateRecords(pitch_value, pitch_list);
		
		//-----
		foreach (var mp in MicrophoneProcessors)
			mp.ProcessData( db_list, pitch_list, Time.deltaTime);
	}
}
