// Plain stand-in for the engine's in-app purchase service (UnityEngine.Purchasing). It never takes
// money: every purchase is declined (PaymentDeclined) unless a test has called
// UnityPurchasing.ApproveNextPurchase() for the next one. Restoring finds nothing. Initialising answers on the next frame;
// purchases and restores answer at once.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable,
        Subscription
    }

    public enum PurchaseProcessingResult
    {
        Complete,
        Pending
    }

    public enum InitializationFailureReason
    {
        PurchasingUnavailable,
        NoProductsAvailable,
        AppNotKnown
    }

    public enum PurchaseFailureReason
    {
        PurchasingUnavailable,
        ExistingPurchasePending,
        ProductUnavailable,
        SignatureInvalid,
        UserCancelled,
        PaymentDeclined,
        DuplicateTransaction,
        Unknown
    }

    public class ProductDefinition
    {
        public string id { get; private set; }
        public ProductType type { get; private set; }

        public ProductDefinition(string id, ProductType type)
        {
            this.id = id;
            this.type = type;
        }
    }

    public class Product
    {
        public ProductDefinition definition { get; private set; }
        public bool availableToPurchase { get; private set; }
        /// <summary>True once an approved purchase of it went through.</summary>
        public bool hasReceipt { get; internal set; }

        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
            // Every product is offered as available here, unlike Unity IAP, where availability
            // comes from the store's product data.
            availableToPurchase = true;
        }
    }

    public class ProductCollection
    {
        private readonly Product[] m_products;

        internal ProductCollection(Product[] products)
        {
            m_products = products;
        }

        public Product[] all
        {
            get { return m_products; }
        }

        /// <summary>The product of that id, or null.</summary>
        public Product WithID(string id)
        {
            return Array.Find(m_products, p => p.definition.id == id);
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; private set; }

        public PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IStoreExtension
    {
    }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IPurchasingModule
    {
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        private static readonly StandardPurchasingModule s_instance = new StandardPurchasingModule();

        private StandardPurchasingModule()
        {
        }

        public static StandardPurchasingModule Instance()
        {
            return s_instance;
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> m_products = new List<ProductDefinition>();

        private ConfigurationBuilder()
        {
        }

        public static ConfigurationBuilder Instance(IPurchasingModule module)
        {
            // The module argument is ignored here, unlike Unity IAP, where the module decides
            // which store serves the products.
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            m_products.Add(new ProductDefinition(id, type));
            return this;
        }
    }

    public static class UnityPurchasing
    {
        private static bool s_approveNext;

        /// <summary>
        /// For tests only: the next purchase succeeds (ProcessPurchase) instead of being declined.
        /// Holds for one purchase.
        /// </summary>
        public static void ApproveNextPurchase()
        {
            s_approveNext = true;
        }

        /// <summary>Sets the products up and calls listener.OnInitialized on the next frame, as the
        /// service answers later.</summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            Product[] products = builder.m_products.ConvertAll(d => new Product(d)).ToArray();
            Store store = new Store(listener, new ProductCollection(products));
            // Initialisation always succeeds in this stub, so OnInitializeFailed is never called,
            // unlike Unity IAP, which reports failures such as purchasing being unavailable.
            EngineHost.NextFrame(() => listener.OnInitialized(store, store));
        }

        private class Store : IStoreController, IExtensionProvider, IAppleExtensions
        {
            private readonly IStoreListener m_listener;

            public Store(IStoreListener listener, ProductCollection products)
            {
                m_listener = listener;
                this.products = products;
            }

            public ProductCollection products { get; private set; }

            public void InitiatePurchase(Product product)
            {
                if (null == product || !product.availableToPurchase)
                {
                    m_listener.OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable);
                    return;
                }
                if (!s_approveNext)
                {
                    m_listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                    return;
                }
                s_approveNext = false;
                product.hasReceipt = true;
                // The result ProcessPurchase returns is ignored here, so Pending changes nothing,
                // whereas Unity IAP keeps a pending purchase open until the app confirms it.
                m_listener.ProcessPurchase(new PurchaseEventArgs(product));
            }

            public T GetExtension<T>() where T : IStoreExtension
            {
                return this is T extension ? extension : default(T);
            }

            /// <summary>Nothing was bought before, so nothing is restored; reports the restore done.</summary>
            public void RestoreTransactions(Action<bool> callback)
            {
                if (null != callback)
                {
                    callback(true);
                }
            }
        }
    }
}
