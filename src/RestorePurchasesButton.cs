/*
 * Destroys its own game object on wake; while it exists, a tap asks the shop controller to restore
 * purchases.
 */
using UnityEngine;

public class RestorePurchasesButton : MonoBehaviour {
	
	public TextMesh ButtonText;
	public ShopController shopController;
	
	void Awake () {
		Destroy(gameObject);
	}

	void OnTap () {
		shopController.restorePurchases();
	}
}
