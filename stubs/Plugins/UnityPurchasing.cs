// Stand-in for the Unity IAP package (UnityEngine.Purchasing and UnityEngine.Purchasing.Extension): billing
// with no store behind it. Initialize succeeds at once with the products the builder holds; each purchase is
// answered on the next frame, as a store would, with OnPurchaseFailed(UnityPurchasing.PurchaseFailure:
// UserCancelled), or with ProcessPurchase when a test has set PurchaseFailure to null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing.Extension
{
    public interface IPurchasingModule { }
}

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable = 0, NonConsumable = 1, Subscription = 2 }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum PurchaseFailureReason { PurchasingUnavailable, ProductUnavailable, UserCancelled, PaymentDeclined, Unknown }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IStoreExtension { }
    public interface IExtensionProvider { T GetExtension<T>() where T : IStoreExtension; }

    public interface IAppleExtensions : IStoreExtension
    {
        void RegisterPurchaseDeferredListener(Action<Product> callback);
        string GetTransactionReceiptForProduct(Product product);
        void RestoreTransactions(Action<bool> callback);
    }
    public interface IUnityChannelExtensions : IStoreExtension { }

    public class ProductDefinition
    {
        public string id { get; }
        public ProductType type { get; }
        public ProductDefinition(string id, ProductType type) { this.id = id; this.type = type; }
    }

    public class Product
    {
        internal Product(ProductDefinition definition) { this.definition = definition; }
        public ProductDefinition definition { get; }
        public string transactionID { get; internal set; }
    }

    public class ProductCollection
    {
        internal ProductCollection(Product[] all) { this.all = all; }
        public Product[] all { get; }
        public Product WithID(string id) => all.FirstOrDefault(p => p.definition.id == id);
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product product) { purchasedProduct = product; }
        public Product purchasedProduct { get; }
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();
        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) => new ConfigurationBuilder();
        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.RemoveAll(p => p.id == id);
            products.Add(new ProductDefinition(id, type));
            return this;
        }
    }

    public static class UnityPurchasing
    {
        /// <summary>Why every purchase fails; null lets it succeed. Only tests set it.</summary>
        public static PurchaseFailureReason? PurchaseFailure = PurchaseFailureReason.UserCancelled;

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new Store(listener, builder.products.Select(d => new Product(d)).ToArray());
            Store.Safe(() => listener.OnInitialized(store, store));
        }

        sealed class Store : IStoreController, IExtensionProvider, IAppleExtensions, IUnityChannelExtensions
        {
            static Answerer answerer;
            readonly IStoreListener listener;
            int transactions;

            internal Store(IStoreListener listener, Product[] products) { this.listener = listener; this.products = new ProductCollection(products); }

            public ProductCollection products { get; }
            public T GetExtension<T>() where T : IStoreExtension => this is T extension ? extension : default;
            /// <summary>
            /// The callback is never called in this stub, while Unity IAP calls it when an Apple
            /// purchase is deferred, as with Ask to Buy.
            /// </summary>
            public void RegisterPurchaseDeferredListener(Action<Product> callback) { }
            /// <summary>
            /// The receipt here is only the Base64 of the UTF-8 transactionID (of an empty string
            /// before any purchase), not the App Store receipt Unity IAP returns.
            /// </summary>
            public string GetTransactionReceiptForProduct(Product product) => Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(product.transactionID ?? ""));
            /// <summary>
            /// This stub always reports true on the next frame and replays no purchases, while
            /// Unity IAP calls ProcessPurchase for each restored one.
            /// </summary>
            public void RestoreTransactions(Action<bool> callback) => Later(() => callback(true));

            public void InitiatePurchase(Product product)
            {
                var failure = PurchaseFailure;
                Later(() =>
                {
                    if (failure != null) { listener.OnPurchaseFailed(product, failure.Value); return; }
                    product.transactionID = "stand-in-" + ++transactions;
                    listener.ProcessPurchase(new PurchaseEventArgs(product));
                });
            }

            internal static void Safe(Action action)
            {
                try { action(); }
                catch (Exception e) { Debug.LogException(e); }
            }

            static void Later(Action action)
            {
                if (answerer == null)
                {
                    var go = new GameObject("[UnityPurchasing]") { hideFlags = HideFlags.HideAndDontSave };
                    Object.DontDestroyOnLoad(go);
                    answerer = go.AddComponent<Answerer>();
                }
                answerer.StartCoroutine(Answer(action));
            }

            static IEnumerator Answer(Action action)
            {
                yield return null;
                Safe(action);
            }
        }

        /// <summary>The hidden object whose coroutines carry the store's answers to the next frame.</summary>
        sealed class Answerer : MonoBehaviour { }
    }
}
