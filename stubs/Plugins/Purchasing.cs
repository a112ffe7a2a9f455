// Stand-in for Unity IAP (UnityEngine.Purchasing): the store answers unpaid (a purchase fails, one frame later), holds no receipts and restores nothing, unless a test sets StoreStandIn.approvePurchases.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable,
        Subscription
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
        ProductUnavailable,
        PaymentDeclined,
        Unknown
    }

    public enum PurchaseProcessingResult
    {
        Complete,
        Pending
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
        /// <summary>
        /// Always true in this stub; in Unity IAP it reports whether the store actually offered the
        /// product.
        /// </summary>
        public bool availableToPurchase { get { return true; } }
        public bool hasReceipt { get { return StoreStandIn.receipts.Contains(definition.id); } }

        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
        }
    }

    public class ProductCollection
    {
        public Product[] all { get; private set; }

        internal ProductCollection(Product[] all)
        {
            this.all = all;
        }

        public Product WithID(string id)
        {
            foreach (Product p in all)
            {
                if (p.definition.id == id)
                    return p;
            }
            return null;
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; private set; }

        internal PurchaseEventArgs(Product product)
        {
            purchasedProduct = product;
        }
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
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

    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> definitions = new List<ProductDefinition>();

        /// <summary>
        /// The module argument is ignored here, where Unity IAP configures the builder from it.
        /// </summary>
        public static ConfigurationBuilder Instance(StandardPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            definitions.Add(new ProductDefinition(id, type));
            return this;
        }
    }

    public static class UnityPurchasing
    {
        /// <summary>
        /// Calls OnInitialized at once, in this call, with every added product, and never calls
        /// OnInitializeFailed; Unity IAP initialises asynchronously and can fail.
        /// </summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            List<Product> products = new List<Product>();
            List<string> ids = new List<string>();
            foreach (ProductDefinition d in builder.definitions)
            {
                products.Add(new Product(d));
                ids.Add(d.id);
            }
            Console.WriteLine("[Store] initialised: " + string.Join(", ", ids));
            StoreStandIn store = new StoreStandIn(listener, new ProductCollection(products.ToArray()));
            listener.OnInitialized(store, store);
        }
    }

    /// <summary>
    /// The store behind the controller. approvePurchases is a test-only switch: when true a
    /// purchase is paid (receipt recorded, ProcessPurchase called), otherwise it fails.
    /// </summary>
    public class StoreStandIn : IStoreController, IExtensionProvider, IAppleExtensions
    {
        public static bool approvePurchases = false;

        internal static readonly HashSet<string> receipts = new HashSet<string>();
        private static StoreAnswerRunner runner;

        private readonly IStoreListener listener;

        public ProductCollection products { get; private set; }

        internal StoreStandIn(IStoreListener listener, ProductCollection products)
        {
            this.listener = listener;
            this.products = products;
        }

        internal static void Reset()
        {
            approvePurchases = false;
            receipts.Clear();
            runner = null;
        }

        public void InitiatePurchase(Product product)
        {
            // The store answers one frame later, as a real store answers after its own dialog.
            if (runner == null)
            {
                GameObject go = new GameObject("StoreStandIn");
                Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<StoreAnswerRunner>();
            }
            runner.StartCoroutine(Answer(product));
        }

        private IEnumerator Answer(Product product)
        {
            yield return null;
            if (approvePurchases)
            {
                receipts.Add(product.definition.id);
                Console.WriteLine("[Store] purchase '" + product.definition.id + "': paid");
                // The returned PurchaseProcessingResult is ignored, so Pending changes nothing
                // here, unlike Unity IAP, which keeps a pending purchase until it is confirmed.
                listener.ProcessPurchase(new PurchaseEventArgs(product));
            }
            else
            {
                Console.WriteLine("[Store] purchase '" + product.definition.id + "': not paid");
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }
        }

        public T GetExtension<T>() where T : IStoreExtension
        {
            // Returns this store for every T, so an extension type other than IAppleExtensions
            // throws InvalidCastException; Unity IAP hands out the running platform's extension.
            return (T)(object)this;
        }

        /// <summary>
        /// Replays only products paid with approvePurchases since the last Reset, and always
        /// reports success.
        /// </summary>
        public void RestoreTransactions(Action<bool> callback)
        {
            List<Product> restored = new List<Product>();
            foreach (Product p in products.all)
            {
                if (p.hasReceipt)
                    restored.Add(p);
            }
            Console.WriteLine("[Store] restore: " + restored.Count + " purchase(s) restored");
            foreach (Product p in restored)
                listener.ProcessPurchase(new PurchaseEventArgs(p));
            if (callback != null)
                callback(true);
        }
    }

    internal class StoreAnswerRunner : MonoBehaviour
    {
    }
}

namespace UnityEngine.Purchasing.Security
{
    public class CrossPlatformValidator
    {
    }
}
