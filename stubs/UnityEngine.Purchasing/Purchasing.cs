// Stand-in for Unity IAP (UnityEngine.Purchasing): a local store whose purchases go UNPAID unless a test pays.
// Billing rule: every purchase ends in OnPurchaseFailed (PaymentDeclined) on a later frame. Only a test's own call
// may set StoreStandIn.PayPurchases = true; then a purchase gets a receipt and ProcessPurchase on a later frame.
// Nothing in src/ or host/ may set it; it goes back to false on EngineHost.WorldReset.
// The store keeps the ids of the paid non-consumables across a world reset (as an account does) and hands each
// to ProcessPurchase after initialisation and on RestoreTransactions; ForgetPaid is a test's own call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public static class StoreStandIn
    {
        static StoreStandIn() => EngineHost.WorldReset += () => PayPurchases = false;
        public static bool PayPurchases;
        internal static readonly HashSet<string> Paid = new HashSet<string>();
        public static void ForgetPaid() => Paid.Clear();
    }

    public enum ProductType { Consumable, NonConsumable }
    public enum PurchaseProcessingResult { Complete }
    public enum PurchaseFailureReason { PaymentDeclined }
    public enum InitializationFailureReason { NoProductsAvailable }

    public interface IPurchasingModule { }
    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public class ProductDefinition
    {
        public string id { get; }
        public string storeSpecificId { get; }
        public ProductType type { get; }
        public ProductDefinition(string id, string storeSpecificId, ProductType type) { this.id = id; this.storeSpecificId = storeSpecificId; this.type = type; }
    }

    public class ProductMetadata
    {
        public string isoCurrencyCode { get; }
        public decimal localizedPrice { get; }
        public ProductMetadata(string currencyCode, decimal localizedPrice) { isoCurrencyCode = currencyCode; this.localizedPrice = localizedPrice; }
    }

    public class Product
    {
        internal Product(ProductDefinition definition, ProductMetadata metadata, bool available) { this.definition = definition; this.metadata = metadata; availableToPurchase = available; }
        public ProductDefinition definition { get; }
        public ProductMetadata metadata { get; }
        public bool availableToPurchase { get; }
        public string receipt { get; internal set; }
    }

    public class ProductCollection
    {
        readonly Product[] products;
        internal ProductCollection(Product[] products) => this.products = products;
        public Product[] all => products;
        public Product WithID(string id) => products.FirstOrDefault(p => p.definition.id == id);
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> definitions = new List<ProductDefinition>();
        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) => new ConfigurationBuilder();
        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            definitions.RemoveAll(d => d.id == id);
            definitions.Add(new ProductDefinition(id, id, type));
            return this;
        }
    }

    public class PurchaseEventArgs
    {
        public PurchaseEventArgs(Product purchasedProduct) => this.purchasedProduct = purchasedProduct;
        public Product purchasedProduct { get; }
    }

    public interface IStoreListener
    {
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IStoreExtension { }
    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }
    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public static class UnityPurchasing
    {
        // The store answers on a later frame: the builder's products, each available at 0.99 USD.
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var products = builder.definitions.Select(d => new Product(d, new ProductMetadata("USD", 0.99m), true)).ToArray();
            EngineHost.Later(() =>
            {
                var store = new StandInStore(listener, new ProductCollection(products)); listener.OnInitialized(store, store); store.Restore();
            });
        }
    }

    class StandInStore : IStoreController, IExtensionProvider, IAppleExtensions
    {
        readonly IStoreListener listener;
        public ProductCollection products { get; }
        public StandInStore(IStoreListener listener, ProductCollection products) { this.listener = listener; this.products = products; }


        public void InitiatePurchase(Product product)
        {
            bool pay = StoreStandIn.PayPurchases;   // read when asked, as a store would charge then
            EngineHost.Later(() =>
            {
                if (!pay) listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                else
                {
                    product.receipt = product.definition.id;
                    if (product.definition.type == ProductType.NonConsumable) StoreStandIn.Paid.Add(product.definition.id);
                    listener.ProcessPurchase(new PurchaseEventArgs(product));
                }
            });
        }

        internal void Restore()
        {
            foreach (var product in products.all.Where(p => StoreStandIn.Paid.Contains(p.definition.id)))
                listener.ProcessPurchase(new PurchaseEventArgs(product));
        }

        public T GetExtension<T>() where T : IStoreExtension => (T)(object)this;
        public void RestoreTransactions(Action<bool> callback) => EngineHost.Later(() => { Restore(); callback(true); });
    }
}
