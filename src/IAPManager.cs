/*
 * Handles in-app purchases through the codeless IAP store listener: buttons and a repeating
 * restore start a purchase, and the store's completion or failure callbacks land in
 * PurchaseComplete or PurchaseFailed. Completed purchases go through IAPIsle, which validates the
 * receipt locally, adds coins for a known pack or unlocks remove-ads, and shows the result text in
 * an info panel. Remove-ads ownership is written to Prefs.RemoveAdsBuy and
 * GameState.RemoveAdsActive. The static lastTxId is shared by every instance, so a transaction
 * already handled by one instance is skipped by the others.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using UnityEngine.Purchasing.Security;

public class IAPManager : MonoBehaviour {

	public GameObject pnlIAPInfo;
	public Text txt_info;
	/// <summary>
	/// The ___ marker is replaced with the coin amount, for example "100000BP", before the text is
	/// shown.
	/// </summary>
	string str_info = "thanks for your purchase ___ added to your inventory";

	/// <summary>
	/// Only the most recent transaction id is remembered, so this stops a back-to-back repeat of
	/// the same id, not an older one coming back later.
	/// </summary>
	public static string lastTxId = string.Empty;  // Stop multiple triggering of purchase

    string receipt = "---";

	/// <summary>
	/// Maps a product id to the coins it grants; any id missing from this table gets no coins in
	/// IAPIsle.
	/// </summary>
	public static Dictionary<string, int> dicIAP = new Dictionary<string, int> {
		{ "bppack1", 50000},
		{ "bppack2", 100000},
		{ "bppack3", 200000},
		{ "bppack4", 300000},
		{ "bppack5", 500000},
		{ "bppack6", 800000}
	};

	void Start()
    {
        // Restoring runs only in the mainmenu scene and only when a past remove-ads purchase is
        // recorded but not yet active. It retries after 1 second and then every 5 seconds, and is
        // never cancelled here.
        if (Prefs.RemoveAdsBuy && !GameState.RemoveAdsActive)
        {
            if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "mainmenu")
                InvokeRepeating("RestoreIaps", 1, 5); 
        }
		
	}

    public void RestoreIaps()
    {
        Debug.LogWarning("RestoreIaps()");
        // Once remove-ads is active, each later repeating call returns here at once.
        if (GameState.RemoveAdsActive)
            return;

        // On Android a new purchase of removeads is started. For an already owned item the store
        // reports a duplicate, which PurchaseFailed then checks against the receipt.
        if (Application.platform == RuntimePlatform.Android)
        {
            Debug.Log ("+++ RestoreIaps");
            UnityEngine.Purchasing.CodelessIAPStoreListener.Instance.InitiatePurchase ("removeads");
            Debug.Log ("--- RestoreIaps");
        }


        var os = Application.platform;
        // On Apple platforms and iPads no store call is made: remove-ads is switched on from the
        // stored Prefs flag alone.
        if (os == RuntimePlatform.IPhonePlayer || os == RuntimePlatform.OSXPlayer || os == RuntimePlatform.tvOS || SystemInfo.deviceModel.Contains("iPad"))
        {
            if(Prefs.RemoveAdsBuy)
                GameState.RemoveAdsActive = true;
        }
    }

	public void BtnBuyRemoveAds()
	{
        Debug.LogWarning("BtnBuyRemoveAds");
        UnityEngine.Purchasing.CodelessIAPStoreListener.Instance.InitiatePurchase ("removeads");
	}

	void OnTransactionsRestored(bool success)
	{
		Debug.Log("Transactions restored: " + success);
	}

	public void PurchaseComplete(Product product)
	{
		Debug.Log("Purchase complete !!!");
		if (product != null) 
		{
			Debug.Log ("product.definition.id: "+product.definition.id);
			Debug.Log ("transactionID: "+product.transactionID);
			Debug.Log ("receipt: "+product.receipt);
			IAPIsle (product.definition.id, product.receipt, product.transactionID);
            receipt = product.receipt;
        } 
		else 
		{
			Debug.Log ("Product null :/");
		}
	}

	public void PurchaseFailed(Product i, PurchaseFailureReason p) 
	{
		Debug.Log ("PurchaseFailed !!!");
		// A duplicate-transaction failure still unlocks remove-ads, but only when the product is
		// removeads, has a receipt, and that receipt validates and lists the product's
		// store-specific id.
		if (p == PurchaseFailureReason.DuplicateTransaction && i.definition.id == "removeads"
            && i.hasReceipt && ReceiptIcerir(i.receipt, i.definition.storeSpecificId))
        {
            Prefs.RemoveAdsBuy = true;
            GameState.RemoveAdsActive = true;
        }
    }

	/// <summary>
	/// Returns true if any entry in the validated receipt has a product ID equal to storeProductId.
	/// Any exception thrown while validating is logged and gives false.
	/// </summary>
	private bool ReceiptIcerir(string receipt, string storeProductId)
	{
		var validator = new CrossPlatformValidator(GooglePlayTangle.Data(),
			AppleTangle.Data(), Application.identifier);
		try {
			foreach (IPurchaseReceipt productReceipt in validator.Validate(receipt)) {
				if (productReceipt.productID == storeProductId)
					return true;
			}
		}
		catch (System.Exception exp) {
			Debug.LogError(exp.GetType().ToString() + " " + exp.Message);
		}
		return false;
	}

	/// <summary>
	/// Grants the reward for one purchase and shows a message. If the receipt fails validation,
	/// nothing is granted and the exception text is shown instead.
	/// </summary>
	public void IAPIsle(string pid, string receipt, string txid)
	{
		// This return also skips the info panel, so a repeated transaction shows nothing.
		if (txid == lastTxId) 
		{
			return;
		}
		lastTxId = txid;

		string err_msg = "An Error Occured "+ pid;

		int paket = 0;
		bool valid = true;

        // Prepare the validator with the secrets we prepared in the Editor
        // obfuscation window.
        var validator = new CrossPlatformValidator(GooglePlayTangle.Data(),
            AppleTangle.Data(), Application.identifier);

        // Validate throws when the receipt cannot be checked. The catch below turns that into
        // valid = false, so no reward is given.
        try {
            // On Google Play, result has a single product ID.
            // On Apple stores, receipts contain multiple products.

			var result = validator.Validate(receipt);

            // For informational purposes, we list the receipt(s)
            Debug.Log("Receipt is valid. Contents:");
            foreach (IPurchaseReceipt productReceipt in result) {
                Debug.Log(productReceipt.productID);
                Debug.Log(productReceipt.purchaseDate);
                Debug.Log(productReceipt.transactionID);
            }
        } 
		catch (System.Exception exp) {
            Debug.Log("Invalid receipt, not unlocking content");
			valid = false;

            err_msg = exp.GetType().ToString() + " " + exp.Message;

            paket = 0;

            Debug.LogError (err_msg);
        }
	
		if (valid)
		{
			// For example, pid "bppack2" gives paket = 100000, adds 100000 to
			// InventoryHelpers.Coin and shows "thanks for your purchase 100000BP added to your
			// inventory".
			if (dicIAP.ContainsKey(pid))
			{
				paket = dicIAP [pid];
                string bp = paket.ToString() + "BP";
                err_msg = str_info.Replace("___", bp);

                InventoryHelpers.Coin += paket;
            } else
            {
                err_msg = "Package not found";
                // removeads is not in dicIAP, so it falls into this branch. Its message overrides
                // "Package not found", which stays for every other unknown id.
                if (pid == "removeads")
                {
                    Prefs.RemoveAdsBuy = true;
                    GameState.RemoveAdsActive = true;
                    err_msg = "Remove Ads Activated";
                }
            }		
		}


		// The panel and text are optional scene references; when one is unassigned, that part of
		// the feedback is skipped.
		if (txt_info != null) 
		{
			txt_info.text = err_msg;
		}
		if (pnlIAPInfo != null) 
		{
			pnlIAPInfo.SetActive (true);
		}
	}
}
