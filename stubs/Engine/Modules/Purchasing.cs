// Stand-in for the engine's in-app purchasing package (UnityEngine.Purchasing and
// UnityEngine.Purchasing.Security): the codeless store listener, products, failure reasons, and a
// receipt validator that accepts only the receipts the store stand-in issued. The tangle classes
// hold no keys.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum PurchaseFailureReason
    {
        PurchasingUnavailable = 0,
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

    public class CodelessIAPStoreListener
    {
        public static CodelessIAPStoreListener Instance { get; } = new CodelessIAPStoreListener();

        public void InitiatePurchase(string productID)
        {
            Debug.Log("CodelessIAPStoreListener.InitiatePurchase " + productID);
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
