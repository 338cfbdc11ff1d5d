/*
 * Connects a StoreManager to Unity IAP. It registers the manager's products, starts initialization
 * and turns every store callback into a purchase event that it broadcasts through the manager. The
 * controller, extension provider and manager are static, so every instance shares them.
 * Initialization runs asynchronously and ends in OnInitialized or OnInitializeFailed. Until
 * OnInitialized has stored the controller and the extension provider, MakePurchase and
 * RestorePurchases only broadcast NOT_INITIALIZED.
 */
using UnityEngine;
using UnityEngine.Purchasing;


namespace Norvelix
{
    public class UnityStoreAdapter : IStoreListener, IStoreAdapter
    {
        private static IStoreController _storeController;
        private static IExtensionProvider _storeExtensionProvider;

        private static StoreManager _storeManager;

        public UnityStoreAdapter(StoreManager storeManager)
        {
            // Each new instance replaces the shared manager, so events go to the manager passed in
            // most recently.
            _storeManager = storeManager;
            // Skips initialization when an earlier instance has already received a controller.
            if(_storeController == null)
            {
                InitializePurchasing();
            }
        }

        public void InitializePurchasing()
        {
            if(IsInitialized())
            {
                return;
            }

            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
            
            // Each key of StoreProductDatas becomes a product id, registered with that entry's
            // product type.
            foreach(var storeProductData in _storeManager.StoreProductDatas)
            {
                builder.AddProduct(storeProductData.Key, storeProductData.Value._type);
            }

            // This adapter is passed in as the listener, so the outcome arrives in OnInitialized
            // or OnInitializeFailed.
            UnityPurchasing.Initialize(this, builder);
        }

        private bool IsInitialized()
        {
            return _storeController != null && _storeExtensionProvider != null;
        }

        public void MakePurchase(string productId)
        {
            if(IsInitialized())
            {
                Product product = _storeController.products.WithID(productId);

                // An id the store doesn't know and a product that can't be bought right now both
                // give NOT_FOUND_ID.
                if(product != null && product.availableToPurchase)
                {
                    var prePurchasePass = new PePurchasing();
                    prePurchasePass.Status = PurchasingStatus.PURCHASING;
                    _storeManager.BroadcastPurchaseEvent(prePurchasePass);
                        
                    // PURCHASING is broadcast before this call. The result arrives later through
                    // ProcessPurchase or OnPurchaseFailed.
                    _storeController.InitiatePurchase(product);
                    
                }
                else
                {
                    var prePurchasePass = new PePurchasing();
                    prePurchasePass.Status = PurchasingStatus.NOT_FOUND_ID;
                    _storeManager.BroadcastPurchaseEvent(prePurchasePass);
                }
            }
            else
            {
                var prePurchasePass = new PePurchasing();
                prePurchasePass.Status = PurchasingStatus.NOT_INITIALIZED;
                _storeManager.BroadcastPurchaseEvent(prePurchasePass);
            }
        }

        public void RestorePurchases()
        {
            if (!IsInitialized())
            {
                var prePurchasePass = new PePurchasing();
                prePurchasePass.Status = PurchasingStatus.NOT_INITIALIZED;
                _storeManager.BroadcastPurchaseEvent(prePurchasePass);
                return;
            }

            // Restoring is handled only on the iOS and macOS players. Every other platform gets
            // UNSUPPORTED_PLATFORM.
            if (Application.platform == RuntimePlatform.IPhonePlayer ||
                Application.platform == RuntimePlatform.OSXPlayer)
            {

                Debug.Log("RestorePurchases started ...");

                var restoreStart = new PeRestore();
                restoreStart.Status = RestorePurchaseStatus.START;
                _storeManager.BroadcastPurchaseEvent(restoreStart);

                    var apple = _storeExtensionProvider.GetExtension<IAppleExtensions>();
                // The callback only logs. Restored purchases are delivered through
                // ProcessPurchase.
                apple.RestoreTransactions((result) => {
                    Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");

                });
            }
            else
            {
                var restoreStart = new PeRestore();
                restoreStart.Status = RestorePurchaseStatus.UNSUPPORTED_PLATFORM;
                _storeManager.BroadcastPurchaseEvent(restoreStart);
            }
        }

        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            _storeController = controller;
            _storeExtensionProvider = extensions;

            var prePurchasePass = new PePrePurchasePass();
            prePurchasePass.IAPProducts = _storeController.products.all;
            
            // The manager receives the product list before the pass event is broadcast.
            _storeManager.SetProducts(_storeController.products.all);
            _storeManager.BroadcastPurchaseEvent(prePurchasePass);
        }

        public void OnInitializeFailed(InitializationFailureReason error)
        {
            var prePurchaseFail = new PePrePurchaseFail();
            prePurchaseFail.InitFailReason = error;
            _storeManager.BroadcastPurchaseEvent(prePurchaseFail);
        }

        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
        {
            //PE Success message

            var postPurchasePass = new PePostPurchaseSuccess();
            // IAPProduct is null for ids the manager did not register, but PurchaseId is always
            // filled in.
            postPurchasePass.IAPProduct = _storeManager.StoreProductDatas.ContainsKey(args.purchasedProduct.definition.id) ? args.purchasedProduct : null;
            postPurchasePass.PurchaseId = args.purchasedProduct.definition.id;
            _storeManager.BroadcastPurchaseEvent(postPurchasePass);

            // Complete tells the store that the purchase is finished and does not need to be
            // delivered again.
            return PurchaseProcessingResult.Complete;
        }

        public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
        {
            // Only the failure reason is forwarded. The product is not included in the event.
            var postPurchaseFail = new PePostPurchaseFailure();
            postPurchaseFail.FailureReason = failureReason;
            _storeManager.BroadcastPurchaseEvent(postPurchaseFail);
        }
    }
}
