using UnityEngine;

/// <summary>
/// The shop's controller; RestorePurchasesButton asks it to restore earlier purchases.
/// </summary>
public class ShopController : MonoBehaviour {

	public void restorePurchases() {
		StoreKitBindingZalvedor.restorePurchases();
	}
}
