/*
 * Tests StoreManager against UnityPurchasing. The test class implements all four callback
 * interfaces and logs each call, while PostOnly implements only the post-purchase callback. The
 * assertions on PostOnly's log show that a callback hears only the events of the interfaces it
 * implements. Store creates a manager with products "full" and "gems" and registers both
 * callbacks. When ready is set, it runs one frame so the store's initialization answer arrives.
 */
using System.Collections.Generic;
using System.Reflection;
using Norvelix;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class StoreTests : EngineTest, System.IDisposable, IPrePurchaseCallback, IPostPurchaseCallback, IPurchasingCallback, IRestorePurchaseCallback {
	List<string> m_heard = new List<string>();
	PostOnly m_postOnly = new PostOnly();
	/// <summary>
	/// The platform is saved here so Dispose can restore it after tests that set
	/// Application.platform.
	/// </summary>
	RuntimePlatform m_platform = Application.platform;

	class PostOnly : IPostPurchaseCallback {
		public List<string> m_heard = new List<string>();
		public void OnPostPurchaseSuccess (PePostPurchaseSuccess pe) { m_heard.Add("paid " + pe.PurchaseId); }
		public void OnPostPurchaseFailure (PePostPurchaseFailure pe) { m_heard.Add("failed " + pe.FailureReason); }
	}

	void IPrePurchaseCallback.OnPrePurchasePass (PePrePurchasePass pe) { m_heard.Add("ready " + pe.IAPProducts.Length); }
	void IPrePurchaseCallback.OnPrePurchaseFail (PePrePurchaseFail pe) { m_heard.Add("not ready"); }
	void IPostPurchaseCallback.OnPostPurchaseSuccess (PePostPurchaseSuccess pe) { m_heard.Add("paid " + pe.PurchaseId + " " + pe.IAPProduct.definition.type); }
	void IPostPurchaseCallback.OnPostPurchaseFailure (PePostPurchaseFailure pe) { m_heard.Add("failed " + pe.FailureReason); }
	void IPurchasingCallback.OnPurchasing (PePurchasing pe) { m_heard.Add(pe.Status.ToString()); }
	void IRestorePurchaseCallback.OnRestorePurchase (PeRestore pe) { m_heard.Add("restore " + pe.Status); }

	public StoreTests () {
		// UnityStoreAdapter keeps its controller and extension provider in static fields. Nulling
		// them through reflection keeps one test's initialized store from carrying into the next.
		foreach (string name in new[] { "_storeController", "_storeExtensionProvider" })
			typeof(UnityStoreAdapter).GetField(name, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
	}

	/// <summary>
	/// Declared with new, so it hides the base Dispose, then still calls it after the platform is
	/// restored.
	/// </summary>
	public new void Dispose () {
		Application.platform = m_platform;
		base.Dispose();
	}

	StoreManager Store (bool ready = true) {
		StoreManager store = new StoreManager(new List<StoreProductData> {
			new StoreProductData("full", ProductType.NonConsumable), new StoreProductData("gems")
		});
		store.AddStoreCallback(this);
		store.AddStoreCallback(m_postOnly);
		// Skipping this frame leaves the store uninitialized, which is how the tests get
		// NOT_INITIALIZED.
		if (ready)
			EngineHost.Frame();
		return store;
	}

	[Fact]
	public void ProductsArriveAndOnlyAnApprovedPurchaseIsPaid () {
		StoreManager store = Store();
		Assert.Equal(new[] { "full", "gems" }, System.Array.ConvertAll(store.GetProducts(), p => p.definition.id));
		store.PurchaseProduct("gems");
		// Purchases are declined unless ApproveNextPurchase comes first. "gems" fails with
		// PaymentDeclined and "full" is paid, while "unknown" adds nothing to either log.
		UnityPurchasing.ApproveNextPurchase();
		store.PurchaseProduct("full");
		store.PurchaseProduct("unknown");
		Assert.Equal(new[] { "ready 2", "PURCHASING", "failed PaymentDeclined", "PURCHASING", "paid full NonConsumable" }, m_heard);
		Assert.Equal(new[] { "failed PaymentDeclined", "paid full" }, m_postOnly.m_heard);
	}

	[Theory]
	[InlineData(false, RuntimePlatform.IPhonePlayer, "NOT_INITIALIZED")]
	[InlineData(true, RuntimePlatform.IPhonePlayer, "restore START")]
	[InlineData(true, RuntimePlatform.OSXPlayer, "restore START")]
	[InlineData(true, RuntimePlatform.LinuxPlayer, "restore UNSUPPORTED_PLATFORM")]
	public void RestoreAsksTheStoreOnlyOnApplePlatforms (bool ready, RuntimePlatform platform, string heard) {
		// Unready store: NOT_INITIALIZED. iPhone and OSX: START. Linux: UNSUPPORTED_PLATFORM. No
		// case reaches the post-purchase callback.
		Application.platform = platform;
		StoreManager store = Store(ready);
		// Clearing drops the "ready 2" entry logged during initialization.
		m_heard.Clear();
		store.RestorePurchases();
		Assert.Equal(new[] { heard }, m_heard);
		Assert.Empty(m_postOnly.m_heard);
	}

	[Fact]
	public void PurchaseBeforeTheStoreAnswersIsRefused () {
		StoreManager store = Store(false);
		store.PurchaseProduct("full");
		Assert.Equal(new[] { "NOT_INITIALIZED" }, m_heard);
	}
}
