/*
 * Chooses a publisher ID from the inspector fields, first by build category and then by platform,
 * and logs the display metrics. It then scales the banner size by the Android density and turns
 * the chosen edge or corner into a pixel offset. AdWhirl is initialised and the banner is created
 * once, in Start.
 */
using UnityEngine;

/// <summary>
/// Works out the banner publisher ID for this build's category and platform and where a 320x50
/// banner sits on screen, then starts AdWhirl with that ID and creates the banner there.
/// </summary>
public class BannerManagerZalvedor : MonoBehaviour {
	
	public enum BannerPosition { TOP_RIGHT, TOP_CENTER, TOP_LEFT, BOTTON_RIGHT, BOTTON_CENTER, BOTTON_LEFT };
	public BannerPosition bannerposition;
	
	private Category categoryToUseForBuild;
	private PlataformTarget plataformToUseForBuild;
	
	public string publisherIdGames;
	public string publisherIdEntertainment;
	public string publisherIdDebug;				// All debug builds will use this ID
	public string publisherIdAndroid;
	
	private string publisherId;
	// Use this for initialization
	void Start () {
		categoryToUseForBuild = PlataformManager.getCategory();
		plataformToUseForBuild = PlataformManager.getPlataformTarget();
		
		Vector2 actualBannerPosition = new Vector2();
		
		bool invertPosition = false;
		// Base banner size before scaling; it is multiplied by DisplayMetricsAndroid.Density
		// further down, so the placement math works in scaled units.
		Vector2 size = new Vector2(320,50);

		switch(categoryToUseForBuild)
		{
			case Category.Games: 
					publisherId = publisherIdGames;
					break;
			case Category.Entertainment: 
					publisherId = publisherIdEntertainment;
					break;
			case Category.Debug: 
					publisherId = publisherIdDebug;
					break;
		}

		// This check runs after the category switch, so on Android publisherIdAndroid is used
		// whatever the category is.
		if(plataformToUseForBuild == PlataformTarget.ANDROID)
		{
			publisherId = publisherIdAndroid;
		}
		
		Debug.Log("Starting AdWhirl with SDK ID "+publisherId);
		
		Debug.Log("Screen.dpi "+Screen.dpi);
		Debug.Log("DisplayMetricsAndroid.Density "+DisplayMetricsAndroid.Density);
		Debug.Log("DisplayMetricsAndroid.DensityDPI "+DisplayMetricsAndroid.DensityDPI);
		Debug.Log("DisplayMetricsAndroid.ScaledDensity "+DisplayMetricsAndroid.ScaledDensity);
		
		invertPosition = false;
		size *= DisplayMetricsAndroid.Density;
		actualBannerPosition = new Vector2(0,0);
		// Offsets are measured from the top-left corner: the top positions use y = 0, and the
		// bottom ones move down by the scaled height. For example, a 1080-wide screen at density 3
		// gives a 960x150 banner, so TOP_CENTER lands at x = (1080 - 960) / 2 = 60.
		switch(bannerposition)
		{
			case BannerPosition.TOP_LEFT:
					actualBannerPosition.x = 0;
					actualBannerPosition.y = 0;
					break;
			case BannerPosition.TOP_CENTER:
					actualBannerPosition.x = (Screen.width - size.x) / 2;
					actualBannerPosition.y = 0;
					break;
			case BannerPosition.TOP_RIGHT:
					actualBannerPosition.x = Screen.width - size.x;
					actualBannerPosition.y = 0;
					break;
			case BannerPosition.BOTTON_LEFT:
					actualBannerPosition.x = 0;
					actualBannerPosition.y = Screen.height - size.y;
					break;
			case BannerPosition.BOTTON_CENTER:
					actualBannerPosition.x = (Screen.width - size.x) / 2;
					actualBannerPosition.y = Screen.height - size.y;
					break;
			case BannerPosition.BOTTON_RIGHT:
					actualBannerPosition.x = Screen.width - size.x;
					actualBannerPosition.y = Screen.height - size.y;
					break;
		}

			if(invertPosition)
				actualBannerPosition /= 2;

		// AdWhirl is initialised with the chosen ID first, then the banner is created at the
		// computed x and y.
		AdWhirlBinding.init(publisherId);
		AdWhirlBinding.createBanner(actualBannerPosition.x, actualBannerPosition.y);
	}
}
