/*
 * Draws a vertical column of buttons on every GUI pass and calls the matching ChartBoostBinding
 * method when one is clicked: init, then cache and show for interstitials and for more apps.
 */
using UnityEngine;


public class ChartBoostGUIManager : MonoBehaviour
{
	void OnGUI()
	{
		float gridY = 5;
		float gridX = 5;
		float width = ( Screen.width >= 960 || Screen.height >= 960 ) ? 320 : 160;
		float height = ( Screen.width >= 960 || Screen.height >= 960 ) ? 80 : 40;
		// The row step is the button height plus a 10-pixel gap. On a screen with either side at
		// least 960, that is 80 + 10 = 90, so the fifth button's top sits at 5 + 4 × 90 = 365.
		float gridHeight = height + 10;
		
		// Initialize
		if( GUI.Button( new Rect( gridX, gridY, width, height ), "Init" ) )
			ChartBoostBinding.init( "YOUR_CHARTBOOST_APP_ID", "YOUR_CHARTBOOST_APP_SIGNATURE" );
		
		// Interstitial
		if( GUI.Button( new Rect( gridX, gridY += gridHeight, width, height ), "Cache Interstitial" ) )
			ChartBoostBinding.cacheInterstitial();
		if( GUI.Button( new Rect( gridX, gridY += gridHeight, width, height ), "Show Interstitial" ) )
			ChartBoostBinding.showInterstitial();
		
		// More Apps
		if( GUI.Button( new Rect( gridX, gridY += gridHeight, width, height ), "Cache More Apps" ) )
			ChartBoostBinding.cacheMoreApps();
		if( GUI.Button( new Rect( gridX, gridY += gridHeight, width, height ), "Show More Apps" ) )
			ChartBoostBinding.showMoreApps();
	}
}
