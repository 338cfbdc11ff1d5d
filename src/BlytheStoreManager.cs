/*
 * Wraps the store for the single non-consumable full-game product. The store is created in
 * StartSystem, not InitSystem, so PurchaseProduct works only after StartSystem has run. When that
 * product is bought, the IAP data is marked paid, saved, and the purchase window is asked to hide.
 * Failures change nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using Norvelix;

public class BlytheStoreManager : MonoBehaviour, ISystem, IStoreCallback, IPostPurchaseCallback {
	private StoreManager m_storeManager;
	private BlythePersisters m_persisters;
	private GameEngine m_gameEngine;

	public void InitSystem (GameEngine gameEngine) {
		m_gameEngine = gameEngine;
		m_persisters = m_gameEngine.GetSystem<BlythePersisters>();
	}

	public void StartSystem () {
		m_storeManager = new StoreManager (new List<StoreProductData> {
			new StoreProductData (BlytheSettings.Instance.IAP_UNLOCK_ALL, ProductType.NonConsumable)
		});
		m_storeManager.AddStoreCallback(this);

	}
	public void OnChangeScene (int index) {

	}

	public void PurchaseProduct (string productId) {
		m_storeManager.PurchaseProduct(productId);
	}

	public void OnPostPurchaseSuccess(PePostPurchaseSuccess pe) {
		if (BlytheSettings.Instance.IAP_UNLOCK_ALL == pe.PurchaseId) {
			m_persisters.GetIapData().SetPaidIapVersion();
			m_persisters.SaveIapData();
			m_gameEngine.GetSystem<BlythePurchaseWindow>().Show(false);
		}
	}

	public void OnPostPurchaseFailure (PePostPurchaseFailure pe) {
	}

}
