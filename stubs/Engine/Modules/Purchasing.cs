// Stand-in for the engine's in-app purchasing package (UnityEngine.Purchasing and
// UnityEngine.Purchasing.Security): the codeless store listener, the IAP listener a scene wires to
// the game's handlers, the IAP button that buys its product, products, failure reasons, and a
// receipt validator that accepts only the receipts the store stand-in issued. The store answers
// every purchase unpaid on the next frame; only the tests may set it to paid. The tangle classes
// hold no keys.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum PurchaseFailureReason
    {
        PurchasingUnavailable = 0,
        PaymentDeclined = 5,
        DuplicateTransaction = 6
    }

    public class ProductDefinition
    {
        internal ProductDefinition(string id, string storeSpecificId)
        {
            this.id = id;
            this.storeSpecificId = storeSpecificId;
        }

        public string id { get; }
        public string storeSpecificId { get; }
    }

    public class Product
    {
        internal Product(ProductDefinition definition, string transactionID, string receipt)
        {
            this.definition = definition;
            this.transactionID = transactionID;
            this.receipt = receipt;
        }

        public ProductDefinition definition { get; }
        public string transactionID { get; }
        public string receipt { get; }
        public bool hasReceipt => !string.IsNullOrEmpty(receipt);
    }

    // The codeless IAP listener: the store's answers go to the handlers the scene wired.
    public class IAPListener : MonoBehaviour
    {
        public Action<Product> onPurchaseComplete;
        public Action<Product, PurchaseFailureReason> onPurchaseFailed;

        void OnEnable()
        {
            CodelessIAPStoreListener.Instance.listeners.Add(this);
        }

        void OnDisable()
        {
            CodelessIAPStoreListener.Instance.listeners.Remove(this);
        }
    }

    // The codeless IAP button: a click buys its product.
    public class IAPButton : MonoBehaviour
    {
        public string productId;

        public void PurchaseProduct()
        {
            CodelessIAPStoreListener.Instance.InitiatePurchase(productId);
        }
    }

    public class CodelessIAPStoreListener
    {
        public static CodelessIAPStoreListener Instance { get; } = new CodelessIAPStoreListener();

        // Only code among the tests sets the store to paid.
        internal static bool paid;
        internal static int transactions;
        internal readonly List<IAPListener> listeners = new List<IAPListener>();

        public void InitiatePurchase(string productID)
        {
            Debug.Log("CodelessIAPStoreListener.InitiatePurchase " + productID + (paid ? " paid" : " unpaid"));
            var definition = new ProductDefinition(productID, productID);
            StandIn.Engine.Post(() =>
            {
                foreach (IAPListener l in listeners.ToArray())
                {
                    if (!paid)
                    {
                        l.onPurchaseFailed?.Invoke(new Product(definition, null, null), PurchaseFailureReason.PaymentDeclined);
                        continue;
                    }
                    string tx = "GPA." + ++transactions;
                    l.onPurchaseComplete?.Invoke(new Product(definition, tx, Security.CrossPlatformValidator.IssueReceipt(productID, tx)));
                }
            });
        }
    }
}

namespace UnityEngine.Purchasing.Security
{
    public interface IPurchaseReceipt
    {
        string productID { get; }
        DateTime purchaseDate { get; }
        string transactionID { get; }
    }

    internal class StoreReceipt : IPurchaseReceipt
    {
        public string productID { get; set; }
        public DateTime purchaseDate { get; set; }
        public string transactionID { get; set; }
    }

    public class CrossPlatformValidator
    {
        internal static readonly Dictionary<string, StoreReceipt> issued = new Dictionary<string, StoreReceipt>();

        public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appBundleId)
        {
        }

        // For the store stand-in: makes a receipt in the store's shape and remembers it as genuine.
        internal static string IssueReceipt(string storeProductId, string transactionID)
        {
            var r = new StoreReceipt { productID = storeProductId, transactionID = transactionID, purchaseDate = DateTime.UtcNow };
            string receipt = "{\"Store\":\"GooglePlay\",\"TransactionID\":\"" + transactionID + "\",\"Payload\":\"{\\\"productId\\\":\\\"" + storeProductId + "\\\"}\"}";
            lock (issued)
            {
                issued[receipt] = r;
            }
            return receipt;
        }

        public IPurchaseReceipt[] Validate(string unityIAPReceipt)
        {
            lock (issued)
            {
                if (unityIAPReceipt != null && issued.TryGetValue(unityIAPReceipt, out StoreReceipt r))
                {
                    return new IPurchaseReceipt[] { r };
                }
            }
            throw new Exception("Invalid receipt: the store did not issue it");
        }
    }

    public static class GooglePlayTangle
    {
        public static byte[] Data()
        {
            return new byte[0];
        }
    }

    public static class AppleTangle
    {
        public static byte[] Data()
        {
            return new byte[0];
        }
    }
}
