/*
 * Gates a button on the full-game purchase. With IAP off, the tap is always allowed. Otherwise it
 * is allowed only for the paid version, and the free version opens the purchase window instead.
 */
using UnityEngine;
using Norvelix;

public class NeedPurchaseCondition : MonoBehaviour, IButtonOpenerCondition {
	public bool CanTap () {
		if (!BlytheSettings.Instance.IS_IAP_ON)
			return true;
		string version = GameEngine.Instance.GetSystem<BlythePersisters>().GetIapData().GetIapVersion();
		if (version == IapData.IAP_FREE_VERSION)
			GameEngine.Instance.GetSystem<BlythePurchaseWindow>().Show(true);
		return version == IapData.IAP_PAID_VERSION;
	}
}
