/*
 * Copies every Unity log message into an on-screen label and handles Unity IAP purchase callbacks
 * by logging the product and checking its receipt on the device. HandleLog is hooked in OnEnable
 * and unhooked in OnDisable. It appends each message, plus the stack trace for exceptions, to a
 * queue and rebuilds myLog from that queue for OnGUI to draw. PurchaseComplete stores the receipt
 * and passes it to IAPIsle, which runs CrossPlatformValidator and logs either each receipt entry
 * or the exception.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;
using UnityEngine.Analytics;

public class IAPTestScript : MonoBehaviour {

    string myLog;
    /// <summary>
    /// Entries are only enqueued and never removed, so myLog holds every message since the
    /// component was first enabled.
    /// </summary>
    Queue myLogQueue = new Queue();

    string receipt = "---";

    void OnEnable()
    {
        Application.logMessageReceived += HandleLog;
    }

    void OnDisable()
    {
        Application.logMessageReceived -= HandleLog;
    }
    void Start()
    {
        Debug.Log("started");
        int stackTraceTest = 33;
        Debug.Log("start trace test "+stackTraceTest);
    }
    void HandleLog(string logString, string stackTrace, LogType type)
    {
        myLog = logString;
        string newString = "\n [" + type + "] : " + myLog;
        myLogQueue.Enqueue(newString);
        // Only exceptions add their stack trace as a second entry; errors and warnings keep just
        // the message.
        if (type == LogType.Exception)
        {
            newString = "\n" + stackTrace;
            myLogQueue.Enqueue(newString);
        }
        myLog = string.Empty;
        // For example, after logging "a" and then "b" with Debug.Log, myLog reads "\n [Log] : a\n
        // [Log] : b".
        foreach (string mylog in myLogQueue)
        {
            myLog += mylog;
        }
    }

    void OnGUI()
    {
        GUILayout.Label(myLog);
    }

    public void PurchaseComplete(Product product)
    {
        Debug.Log("Purchase complete !!!");

        if (product != null)
        {
            Debug.Log("product.definition.id: " + product.definition.id);
            Debug.Log("transactionID: " + product.transactionID);
            Debug.Log("receipt: " + product.receipt);

            // This field is also what SendReceipt posts.
            receipt = product.receipt;
            IAPIsle(product.definition.id, receipt);
        }
        else
        {
            Debug.Log("Product null :/");
        }
    }

    public void PurchaseFailed(Product i, PurchaseFailureReason p)
    {
        Debug.Log("PurchaseFailed !!!");
        if (p == PurchaseFailureReason.PurchasingUnavailable)
        {
        }
    }

    IEnumerator SendReceipt()
    {
        WWWForm form = new WWWForm();
        form.AddField("receipt", receipt);

        // Posts the stored receipt as the "receipt" form field, then logs the error and response
        // text once the request finishes.
        WWW www = new WWW("http://api.example:5000/user/player@mail.example/playvalidate", form);

        yield return www;

        Debug.Log(www.error);
        Debug.Log(www.text);

        Debug.Log("Receipt http sent !!");
    }

    public void IAPIsle(string pid, string receipt)
    {
        bool validPurchase = true; // Presume valid for platforms with no R.V.

        // Prepare the validator with the secrets we prepared in the Editor
        // obfuscation window.
        var validator = new CrossPlatformValidator(GooglePlayTangle.Data(),
            AppleTangle.Data(), Application.identifier);

        try
        {
            // On Google Play, result has a single product ID.
            // On Apple stores, receipts contain multiple products.
            var result = validator.Validate(receipt);
            // For informational purposes, we list the receipt(s)
            Debug.Log("Receipt is valid. Contents:");
            foreach (IPurchaseReceipt productReceipt in result)
            {
                Debug.Log(productReceipt.productID);
                Debug.Log(productReceipt.purchaseDate);
                Debug.Log(productReceipt.transactionID);
            }
        }
        catch (System.Exception ex)
        {
            Debug.Log("Invalid receipt, not unlocking content");
            // Any exception from Validate counts as invalid, so only a receipt that validates
            // reaches the final log.
            validPurchase = false;
            Debug.LogError(ex.GetType() + " " + ex.Message);
        }

        // A valid purchase only produces this log line here.
        if (validPurchase)
        {
            Debug.Log("!! validPurchase " + pid);
        }
    }
}
