/*
 * Sets this object's material texture to the Google Play or App Store banner, depending on the
 * build platform.
 */
using UnityEngine;

public class StoreBanner : MonoBehaviour {
	
	public Texture bannerAppStore;
	public Texture bannerGooglePlay;
	
	private PlataformTarget plataformForBuild;
	
	// Use this for initialization
	void Start () {
		plataformForBuild = PlataformManager.getPlataformTarget();
		switch (plataformForBuild){
		case PlataformTarget.ANDROID: renderer.material.mainTexture = bannerGooglePlay;
			break;
		case PlataformTarget.IOS: renderer.material.mainTexture = bannerAppStore;
			break;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
