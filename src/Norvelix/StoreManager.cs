/*
 * Front end for in-app purchases. StoreManager keeps the product catalog by id, hands purchases
 * and restores to the adapter it creates, and fans purchase events out to registered callbacks.
 * Each PurchasingEvent subclass checks in Execute for the callback interface it targets, so a
 * callback receives only the event kinds it implements.
 */
using System.Collections.Generic;
using UnityEngine.Purchasing;
using UnityEngine;

namespace Norvelix
{
    public struct StoreProductData
    {
        public string _id;
        public ProductType _type;
        public string _titleId;
        public string _descriptionId;

        public StoreProductData(string theId, ProductType theType, string titleId, string descId)
        {
            _id = theId;
            _type = theType;
            _titleId = titleId;
            _descriptionId = descId;
        }

        /// <summary>
        /// Title and description ids are left empty.
        /// </summary>
        public StoreProductData(string theId, ProductType theType)
        {
            _id = theId;
            _type = theType;
            _titleId = "";
            _descriptionId = "";
        }

        /// <summary>
        /// The product type defaults to Consumable, and the text ids are empty.
        /// </summary>
        public StoreProductData(string theId)
        {
            _id = theId;
            _type = ProductType.Consumable;
            _titleId = "";
            _descriptionId = "";
        }
    }

    // events
    public abstract class PurchasingEvent
    {
        /// <summary>
        /// Each subclass runs only against callbacks implementing its own interface; other
        /// callbacks ignore the event.
        /// </summary>
        public abstract void Execute(IStoreCallback callback);
    }

    public class PePrePurchasePass : PurchasingEvent
    {
        /// <summary>
        /// The products available once the store is ready, delivered to IPrePurchaseCallback
        /// listeners.
        /// </summary>
        public Product[] IAPProducts;

        public override void Execute(IStoreCallback callback)
        {
            if (callback is IPrePurchaseCallback)
            {
                (callback as IPrePurchaseCallback).OnPrePurchasePass(this);
            }
        }
    }

    public class PePrePurchaseFail : PurchasingEvent
    {
        /// <summary>
        /// Why the store failed to initialise.
        /// </summary>
        public InitializationFailureReason InitFailReason;

        public override void Execute(IStoreCallback callback)
        {
            if (callback is IPrePurchaseCallback)
            {
                (callback as IPrePurchaseCallback).OnPrePurchaseFail(this);
            }
        }
    }

    public class PePostPurchaseSuccess : PurchasingEvent
    {
        /// <summary>
        /// Identifies the completed purchase, together with the product bought.
        /// </summary>
        public string PurchaseId;
        public Product IAPProduct;

        public override void Execute(IStoreCallback callback)
        {
            if (callback is IPostPurchaseCallback)
            {
                (callback as IPostPurchaseCallback).OnPostPurchaseSuccess(this);
            }
        }
    }

    public class PePostPurchaseFailure : PurchasingEvent
    {
        /// <summary>
        /// Why a purchase attempt failed.
        /// </summary>
        public PurchaseFailureReason FailureReason;
        
        public override void Execute(IStoreCallback callback)
        {
            if (callback is IPostPurchaseCallback)
            {
                (callback as IPostPurchaseCallback).OnPostPurchaseFailure(this);
            }
        }
    }

    public class PePurchasing : PurchasingEvent
    {
        public PurchasingStatus Status;
        public override void Execute(IStoreCallback callback)
        {
            if (callback is IPurchasingCallback)
            {
                (callback as IPurchasingCallback).OnPurchasing(this);
            }
        }
    }

    public class PeRestore : PurchasingEvent
    {
        /// <summary>
        /// Outcome of a restore request, delivered to IRestorePurchaseCallback listeners.
        /// </summary>
        public RestorePurchaseStatus Status;

        public override void Execute(IStoreCallback callback)
        {
            if (callback is IRestorePurchaseCallback)
            {
                (callback as IRestorePurchaseCallback).OnRestorePurchase(this);
            }
        }
    }
    // manager

    public class StoreManager
    {
        private IStoreAdapter _storeAdapter;
        /// <summary>
        /// Starts as an empty array, not null, so GetProducts can be iterated before SetProducts is
        /// called.
        /// </summary>
        private Product[] _products = new Product[0];
        private List<IStoreCallback> _storeCallbacks = new List<IStoreCallback>();
        public Dictionary<string, StoreProductData> StoreProductDatas = new Dictionary<string, StoreProductData>();

        /// <summary>
        /// A duplicate _id makes Add throw. The adapter is created only after the catalog is
        /// filled, and it receives this manager.
        /// </summary>
        public StoreManager(List<StoreProductData> storeData)
        {
            for(int i = 0; i < storeData.Count; i++)
            {
                StoreProductDatas.Add(storeData[i]._id, storeData[i]);
            }
            _storeAdapter = new UnityStoreAdapter(this);
        }

        /// <summary>
        /// An id missing from the catalog is only logged. No failure event is broadcast, so
        /// callbacks never hear of that attempt.
        /// </summary>
        public void PurchaseProduct(string productId)
        {
            Debug.Log("trying to find product id : " + productId);
            if(StoreProductDatas.ContainsKey(productId))
            {
                Debug.Log("id found , make purchase : " + productId);
                _storeAdapter.MakePurchase(productId);
            }
        }
#region Functions
        public void RemoveStoreCallback(IStoreCallback storeCallback)
        {
            _storeCallbacks.Remove(storeCallback);
        }

        public void AddStoreCallback(IStoreCallback storeCallback)
        {
            _storeCallbacks.Add(storeCallback);
        }

        public Product[] GetProducts()
        {
            return _products;
        }

        /// <summary>
        /// Iterates the live list with foreach, so a callback must not add or remove callbacks
        /// during Execute, or the enumeration throws.
        /// </summary>
        public void BroadcastPurchaseEvent(PurchasingEvent pe)
        {
            foreach (var storeCallback in _storeCallbacks)
            {
                pe.Execute(storeCallback);
            }
        }

        public void SetProducts(Product[] prods)
        {
            // Replaces the array that GetProducts returns.
            _products = prods;
        }

        public void RestorePurchases()
        {
            _storeAdapter.RestorePurchases();
        }

        #endregion
    }
}
