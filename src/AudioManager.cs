using UnityEngine;

/// <summary>
/// Plays the sound effects and the one background track. The player's mute options are kept in
/// PlayerPrefs; Mute and Unmute silence everything for a while (pause, ads) without touching them.
/// </summary>
public static class AudioManager {

	private const string MUTE_SFX_KEY = "MuteSFX";
	private const string MUTE_BGS_KEY = "MuteBGS";
	private const float sfxVolume = 1.0f;

	// Both live on one object kept across scene loads, made on first use.
	private static AudioSource bgs;
	private static AudioSource sfx;
	private static string bgsName;
	private static bool muted = false;

	private static void MakeSources() {
		if (bgs != null)
			return;
		GameObject go = new GameObject("AudioManager");
		Object.DontDestroyOnLoad(go);
		bgs = go.AddComponent<AudioSource>();
		sfx = go.AddComponent<AudioSource>();
	}

	/// <summary>
	/// Plays the source's own clip, unless effects are muted.
	/// </summary>
	public static void PlaySFX(AudioSource source) {
		if (muted || IsMuteSFX())
			return;
		source.volume = sfxVolume;
		source.Play();
	}

	public static void PlaySFX(AudioSource source, AudioClip clip) {
		source.clip = clip;
		PlaySFX(source);
	}

	public static void PlaySFX(AudioClip clip) {
		MakeSources();
		PlaySFX(sfx, clip);
	}

	/// <summary>
	/// Plays Resources/clipName as the background track. The same track already playing goes on
	/// (scenes that share a track do not restart it).
	/// </summary>
	public static void PlayBGS(string clipName, bool loop) {
		MakeSources();
		bgs.loop = loop;
		if (bgs.isPlaying && bgsName == clipName)
			return;
		bgsName = clipName;
		bgs.clip = Resources.Load(clipName, typeof(AudioClip)) as AudioClip;
		ApplyMuteBGS();
		bgs.Play();
	}

	public static bool IsMuteSFX() {
		return PlayerPrefs.GetInt(MUTE_SFX_KEY, 0) == 1;
	}

	public static bool IsMuteBGS() {
		return PlayerPrefs.GetInt(MUTE_BGS_KEY, 0) == 1;
	}

	public static void MuteSFX() {
		PlayerPrefs.SetInt(MUTE_SFX_KEY, 1);
	}

	public static void MuteBGS() {
		PlayerPrefs.SetInt(MUTE_BGS_KEY, 1);
		ApplyMuteBGS();
	}

	public static void ToggleMuteSFX() {
		PlayerPrefs.SetInt(MUTE_SFX_KEY, IsMuteSFX() ? 0 : 1);
	}

	public static void ToggleMuteBGS() {
		PlayerPrefs.SetInt(MUTE_BGS_KEY, IsMuteBGS() ? 0 : 1);
		ApplyMuteBGS();
	}

	public static float GetSFXVolume() {
		return sfxVolume;
	}

	/// <summary>
	/// Silences everything until Unmute; the saved options stay as they are.
	/// </summary>
	public static void Mute() {
		muted = true;
		AudioListener.pause = true;
		ApplyMuteBGS();
	}

	public static void Unmute() {
		muted = false;
		AudioListener.pause = false;
		ApplyMuteBGS();
	}

	private static void ApplyMuteBGS() {
		if (bgs != null)
			bgs.mute = muted || IsMuteBGS();
	}
}
