/*
 * Awake starts the store with its one product ID, and the store hands back a controller through
 * OnInitialized, which BuyUnlockAllVehicles needs. A completed purchase of that ID unlocks the six
 * vehicles in GameData and refreshes the vehicle screen.
 */
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Sells the one store product, unlock all vehicles; a bought unlock owns vehicles 0 to 5.
/// </summary>
public class PurchaseManager : MonoBehaviour, IStoreListener {

	#region Public Variables
	public static PurchaseManager agent;
	public string mUnlockAllVehicles = "unlock_all_vehicles";
	#endregion

	#region Private Variables
	private IStoreController mStoreController;
	#endregion

	#region Internal Methods
	void Awake () {
		agent = this;
		UnityPurchasing.Initialize (this, mUnlockAllVehicles);
	}

	public void BuyUnlockAllVehicles() {
		// mStoreController is set only once OnInitialized has run; before that it is null and this
		// call throws.
		mStoreController.InitiatePurchase (mUnlockAllVehicles);
	}

	public void OnInitialized(IStoreController controller) {
		mStoreController = controller;
	}

	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e) {
		if (e.purchasedProduct.id == mUnlockAllVehicles) {
			for (int i = 0; i < 6; i++) {
				GameData.SetPlayerLock (i);
			}
			PlayerSelectionHandler.mInstance.UpdatePostPurchaseAttributes ();
		}
		// Complete is returned for any product ID.
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed(Product product, PurchaseFailureReason reason) {
		print ("Purchase of " + product.id + " failed: " + reason);
	}
	#endregion
}
