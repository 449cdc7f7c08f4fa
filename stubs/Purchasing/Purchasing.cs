// Stand-in for Unity IAP (UnityEngine.Purchasing): a store that lists the configured products and answers every
// purchase unpaid; only a test's own call (StoreStandIn.SucceedNextPurchase) lets a purchase go through.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable }

    public enum FakeStoreUIMode { StandardUser }

    public enum PurchaseProcessingResult { Complete }

    public enum PurchaseFailureReason { PaymentDeclined }

    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

    public class GooglePlay { public const string Name = "GooglePlay"; }
    public class AppleAppStore { public const string Name = "AppleAppStore"; }
    public class MacAppStore { public const string Name = "MacAppStore"; }
    public class WinRT { public const string Name = "WinRT"; }
    public class AmazonApps { public const string Name = "AmazonApps"; }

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

    public interface IStoreExtension { }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IAppleExtensions : IStoreExtension
    {
        void RegisterPurchaseDeferredListener(Action<Product> callback);
        void RestoreTransactions(Action<bool> callback);
    }

    public class StandardPurchasingModule
    {
        private static readonly StandardPurchasingModule instance = new StandardPurchasingModule();
        public FakeStoreUIMode useFakeStoreUIMode;

        public static StandardPurchasingModule Instance()
        {
            return instance;
        }
    }

    /// <summary>A product's id in each store, written as { {id, storeName}, ... }; the stand-in store keeps none.</summary>
    public class IDs : IEnumerable
    {
        public void Add(string id, string store)
        {
        }

        IEnumerator IEnumerable.GetEnumerator() { yield break; }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

        public static ConfigurationBuilder Instance(StandardPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            products.Add(new ProductDefinition(id));
            return this;
        }
    }

    public class ProductDefinition
    {
        public readonly string id;

        public ProductDefinition(string id)
        {
            this.id = id;
        }
    }

    /// <summary>Store data of a product: the price's text in the player's currency.</summary>
    public class ProductMetadata
    {
        public readonly string localizedPriceString;

        public ProductMetadata(decimal price)
        {
            localizedPriceString = price.ToString("C", System.Globalization.CultureInfo.GetCultureInfo("en-US"));
        }
    }

    public class Product
    {
        public readonly ProductDefinition definition;
        public readonly ProductMetadata metadata;
        /// <summary>Set when the store has taken payment.</summary>
        public string receipt { get; internal set; }

        internal Product(ProductDefinition definition, decimal price)
        {
            this.definition = definition;
            metadata = new ProductMetadata(price);
        }
    }

    public class ProductCollection
    {
        public Product[] all { get; internal set; }

        public Product WithID(string id)
        {
            return Array.Find(all, p => p.definition.id == id);
        }
    }

    public class PurchaseEventArgs
    {
        public readonly Product purchasedProduct;

        internal PurchaseEventArgs(Product product)
        {
            purchasedProduct = product;
        }
    }

    public static class UnityPurchasing
    {
        /// <summary>Opens the store; the listener hears the outcome on a later frame, as from a real store.</summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new StoreStandIn(listener, builder.products);
            StoreStandIn.Later(() =>
            {
                if (store.products.all.Length == 0)
                {
                    listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                }
                else
                {
                    listener.OnInitialized(store, store);
                }
            });
        }
    }

    /// <summary>
    /// The store: each product costs <see cref="Price"/> dollars. Every purchase is declined, since nothing is paid
    /// here, and no purchase is restored. The answers come on the next frame.
    /// </summary>
    public class StoreStandIn : IStoreController, IExtensionProvider, IAppleExtensions
    {
        public const decimal Price = 0.99m;

        /// <summary>For tests only: the next purchase is paid and reaches ProcessPurchase. Cleared by that purchase.</summary>
        public static bool SucceedNextPurchase;

        private static readonly Queue<KeyValuePair<int, Action>> queue = new Queue<KeyValuePair<int, Action>>();
        private static Runner runner;
        private readonly IStoreListener listener;

        internal StoreStandIn(IStoreListener listener, List<ProductDefinition> definitions)
        {
            this.listener = listener;
            products = new ProductCollection { all = definitions.ConvertAll(d => new Product(d, Price)).ToArray() };
        }

        public ProductCollection products { get; private set; }

        public void InitiatePurchase(Product product)
        {
            bool paid = SucceedNextPurchase;
            SucceedNextPurchase = false;
            Later(() =>
            {
                if (paid)
                {
                    product.receipt = "{\"Store\":\"StoreStandIn\",\"TransactionID\":\"" + Guid.NewGuid() + "\",\"ProductID\":\"" + product.definition.id + "\"}";
                    listener.ProcessPurchase(new PurchaseEventArgs(product));
                }
                else
                {
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                }
            });
        }

        public T GetExtension<T>() where T : IStoreExtension
        {
            return (T)(object)this;
        }

        /// <summary>For purchases awaiting a parent's approval; this store never defers one, so it is never called.</summary>
        public void RegisterPurchaseDeferredListener(Action<Product> callback)
        {
        }

        public void RestoreTransactions(Action<bool> callback)
        {
            Later(() => callback(false));
        }

        /// <summary>Runs the action on the next frame, from a hidden object that lives across scenes; answers still
        /// pending when that object was destroyed (an engine reset) go with it.</summary>
        internal static void Later(Action action)
        {
            if (runner == null)
            {
                queue.Clear();
                var go = new GameObject("UnityIAP");
                Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<Runner>();
            }
            queue.Enqueue(new KeyValuePair<int, Action>(Time.frameCount, action));
        }

        internal class Runner : MonoBehaviour
        {
            private void Update()
            {
                while (queue.Count > 0 && queue.Peek().Key < Time.frameCount)
                {
                    queue.Dequeue().Value();
                }
            }
        }
    }
}
