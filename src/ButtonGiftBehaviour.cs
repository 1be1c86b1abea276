/*
 * Removes the gift button when the water dragon is owned or server data is missing, and logs each
 * tap.
 */
using UnityEngine;

public class ButtonGiftBehaviour : MonoBehaviour 
{
	void Start()
	{
		if(ThemeManager.boughtWaterDragon())
		{
			Destroy(this.gameObject);
			return;
		}
		
		if(!ZalvedorServerManager.isConnected || !ZalvedorServerManager.hasData)
		{
			Destroy(this.gameObject);
		}
		
		ZalvedorServerManager.Connect();
	}
	
	void OnTouchExit()
	{
		LogEvents.logClickGift();
	}
}
