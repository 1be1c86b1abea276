/*
 * Picks an AdWhirl key from the chosen category, initializes the binding and places a banner,
 * centered at the top in landscape or at the origin otherwise; the object survives scene loads and
 * keeps rotating ads unless autorotation is off.
 */
using UnityEngine;

public class AdWhirlAdapter : MonoBehaviour
{
	public enum Category
	{
		Games,
		Entertainment,
		DEBUG
	}

	public Category categoryToUseForBuild;
	public bool autorotateAds = true;
	public bool isLandscape = true;


	void Awake()
	{
		DontDestroyOnLoad( this );
	}


	void Start()
	{
		var key = string.Empty;
		switch( categoryToUseForBuild )
		{
			case Category.DEBUG:
				key = "YOUR_ADWHIRL_DEBUG_KEY";
				break;
			
			case Category.Games:
				key = "YOUR_ADWHIRL_GAMES_KEY";
				break;
				
			case Category.Entertainment:
				key = "YOUR_ADWHIRL_ENTERTAINMENT_KEY";
				break;
			
		}
		
		AdWhirlBinding.init( key );

		if( isLandscape )
		{
			// Centers a 320-wide banner: a 480-wide screen gives x = (480 - 320) / 2 = 80.
			AdWhirlBinding.createBanner( ( Screen.width - 320 ) / 2, 0 );
			AdWhirlBinding.rotateToOrientation( DeviceOrientation.LandscapeLeft );
			Screen.orientation = ScreenOrientation.Landscape;
		}
		else
		{
			AdWhirlBinding.createBanner( 0, 0 );
		}
	
		// Destroying the object stops Update, so upside-down rotation only happens when
		// autorotation is on.
		if( !autorotateAds )
			Destroy( gameObject );
	}


	void Update()
	{
		if( Screen.orientation == ScreenOrientation.PortraitUpsideDown )
		{
			AdWhirlBinding.rotateToOrientation( DeviceOrientation.PortraitUpsideDown );
		}
	}

}
