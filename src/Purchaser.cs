/*
 * Sets up Unity IAP with three non-consumable products and turns the ones owned into the
 * isSilverKey and isGoldKey flags. Only the instance that survives Awake calls
 * InitializePurchasing. The store answers later through OnInitialized, which stores the controller
 * and extension provider and applies each product that already has a receipt. BuyNonConsumable
 * asks the controller to buy, and the outcome arrives in ProcessPurchase or OnPurchaseFailed.
 * Those outcomes, and a purchase that cannot start, are passed to buyProductDelegate through
 * BuyProductResult. Until OnInitialized has run, IsInitialized is false, so buying fails at once
 * and RestorePurchases does nothing.
 */
using UnityEngine;
using UnityEngine.Purchasing;

namespace PurchaseManager
{
    /// <summary>
    /// Persistent in-app purchase singleton. The keys owned are read from the store's receipts at
    /// start and updated by purchases; every purchase attempt ends with buyProductDelegate.
    /// </summary>
    public class Purchaser : MonoBehaviour, IStoreListener
    {
        public static Purchaser instance = null;

        public const string kProductSilverKey = "SilverKey";
        public const string kProductGoldKey = "GoldKey";
        // The hot sale owns both keys.
        public const string kProductHotSale = "HotSale";

        public bool isSilverKey;
        public bool isGoldKey;

        public delegate void BuyProductAction(string id, bool isSuccess);
        public event BuyProductAction buyProductDelegate;

        private IStoreController storeController;
        private IExtensionProvider storeExtensionProvider;

        private void Awake()
        {
            if (instance == null) instance = this;
            else if (instance != this)
            {
                Destroy(gameObject);
                return;
            }
            DontDestroyOnLoad(gameObject);

            // Set up here, not in Start: the first scene's boxes read the keys right away.
            InitializePurchasing();
        }

        private void InitializePurchasing()
        {
            ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
            builder.AddProduct(kProductSilverKey, ProductType.NonConsumable);
            builder.AddProduct(kProductGoldKey, ProductType.NonConsumable);
            builder.AddProduct(kProductHotSale, ProductType.NonConsumable);

            UnityPurchasing.Initialize(this, builder);
        }

        private bool IsInitialized()
        {
            // OnInitialized sets both references together, so this stays false before that call
            // and after a failed initialisation.
            return storeController != null && storeExtensionProvider != null;
        }

        public void BuyNonConsumable(string productId)
        {
            // Null when the store is not ready or when the id is not one of the three products
            // added in InitializePurchasing; both cases give a failed result, as does a product
            // that is not available to purchase.
            Product product = IsInitialized() ? storeController.products.WithID(productId) : null;

            if (product != null && product.availableToPurchase)
            {
                storeController.InitiatePurchase(product);
            }
            else
            {
                // The caller waits for an answer, so a purchase that cannot start still gets one.
                BuyProductResult(productId, false);
            }
        }

        /// <summary>
        /// Asks the store to restore earlier purchases; each one comes back through ProcessPurchase.
        /// </summary>
        public void RestorePurchases()
        {
            if (!IsInitialized())
                return;

            // The completion callback is ignored, so restored products reach the flags only
            // through ProcessPurchase.
            storeExtensionProvider.GetExtension<IAppleExtensions>().RestoreTransactions(result => { });
        }

        private void ApplyProduct(string productId)
        {
            // An unknown id changes neither flag, and no path here sets a flag back to false.
            if (productId == kProductSilverKey)
            {
                isSilverKey = true;
            }
            else if (productId == kProductGoldKey)
            {
                isGoldKey = true;
            }
            else if (productId == kProductHotSale)
            {
                isSilverKey = true;
                isGoldKey = true;
            }
        }

        private void BuyProductResult(string productId, bool isSuccess)
        {
            // With no subscriber the result is dropped.
            if (buyProductDelegate != null)
                buyProductDelegate(productId, isSuccess);
        }

        #region IStoreListener
        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            storeController = controller;
            storeExtensionProvider = extensions;

            // Receipts from earlier purchases set the flags without raising buyProductDelegate.
            foreach (Product product in controller.products.all)
            {
                if (product.hasReceipt)
                    ApplyProduct(product.definition.id);
            }
        }

        public void OnInitializeFailed(InitializationFailureReason error)
        {
            Debug.Log("Purchaser: store initialisation failed: " + error);
        }

        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
        {
            string productId = args.purchasedProduct.definition.id;
            ApplyProduct(productId);
            BuyProductResult(productId, true);

            // Complete tells Unity IAP that the purchase is handled and need not be delivered
            // again.
            return PurchaseProcessingResult.Complete;
        }

        public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
        {
            BuyProductResult(product.definition.id, false);
        }
        #endregion IStoreListener
    }
}
