// Stand-in for Unity IAP's codeless store (billing is not rebuilt). The store initializes from
// ProductCatalog.json beside the program, and it never takes a payment: a purchase opens and then fails.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace UnityEngine.Purchasing
{
    public interface IExtensionProvider
    {
    }

    public class ProductMetadata
    {
        public decimal localizedPrice { get; internal set; }
        public string isoCurrencyCode { get; internal set; }
    }

    public class Product
    {
        public ProductMetadata metadata { get; internal set; }
        public string transactionID { get; internal set; }
    }

    public class CodelessIAPStoreListener : IExtensionProvider
    {
        private static CodelessIAPStoreListener _instance;
        private Dictionary<string, Product> _products = new Dictionary<string, Product>();

        public static volatile bool initializationComplete;
        public static event Action<string> IAPOpen;
        public static event Action<string> IAPCompleted;
        public static event Action<string, string> IAPFailed;

        private CodelessIAPStoreListener()
        {
            // The store answers asynchronously, as a device store does.
            Task.Run(() =>
            {
                var catalog = JArray.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "ProductCatalog.json")));
                _products = catalog.ToDictionary(p => (string)p["id"], p => new Product
                {
                    metadata = new ProductMetadata { localizedPrice = (decimal)p["price"], isoCurrencyCode = (string)p["currency"] }
                });
                Debug.Log("[Store] initialized with products: " + string.Join(", ", catalog.Select(p => p["id"] + " " + p["price"] + " " + p["currency"])));
                initializationComplete = true;
            });
        }

        public static CodelessIAPStoreListener Instance => _instance ??= new CodelessIAPStoreListener();

        public IExtensionProvider ExtensionProvider => this;

        public Product GetProduct(string productID) => _products.TryGetValue(productID, out var product) ? product : null;

        /// <summary>What a tap on a purchase button does; this store never takes the payment.</summary>
        public void InitiatePurchase(string productID)
        {
            IAPOpen?.Invoke(productID);
            Debug.Log("[Store] purchase of " + productID + " not paid");
            IAPFailed?.Invoke(productID, "PaymentDeclined");
        }
    }
}
