/*
 * Static front for in-app purchases, choosing its behaviour from PlataformManager's target on each
 * call. On Android, purchases go to the Google billing plugin. The iOS branches do nothing, and
 * requestProductData and restorePurchases take no action whatever the target.
 */
using UnityEngine;

public class StoreKitBindingZalvedor : MonoBehaviour
{
	public const bool StoreKitDebugLogs = true;
    
	// Checks whether user can make purchases under his account
	public static bool canMakePayments ()
	{
        
		PlataformTarget mPlataformTarget = PlataformManager.getPlataformTarget ();
        
		// Starts false, so iOS, and any target without a case, reports that payments cannot be
		// made; Android and the editor report true.
		bool value = false;
        
		switch (mPlataformTarget) {
        
		case PlataformTarget.IOS:
			break;
        
		case PlataformTarget.ANDROID:
			value = true;
			break;
        
		case PlataformTarget.EDITOR:
			value = true;
			break;
        
		}
        
		return value;	
	}

	public static void requestProductData (string[] productIdentifier)
	{
        
		PlataformTarget mPlataformTarget = PlataformManager.getPlataformTarget ();
        
		switch (mPlataformTarget) {
        
		case PlataformTarget.IOS:
			break;
        
		case PlataformTarget.EDITOR:
			break;
        
		}
	}
    
	// Purchases the product specified by productIdentifier.
	public static void purchaseProduct (string productIdentifier, int quantity)
	{
        
		PlataformTarget mPlataformTarget = PlataformManager.getPlataformTarget ();
        
		switch (mPlataformTarget) {
        
		case PlataformTarget.IOS:
			break;
        
		case PlataformTarget.ANDROID:
			Debug.Log ("try buy " + productIdentifier);
			// The identifier is logged first, so the attempted product shows in the device log.
			GoogleIAB.purchaseProduct (productIdentifier);
			break;
        
		case PlataformTarget.EDITOR:
			break;
        
		}
	}

	public static void restorePurchases ()
	{
		PlataformTarget mPlataformTarget = PlataformManager.getPlataformTarget ();

		switch (mPlataformTarget) {

		case PlataformTarget.IOS:
			break;

		case PlataformTarget.ANDROID:
			break;

		case PlataformTarget.EDITOR:
			break;

		}
	}
}
