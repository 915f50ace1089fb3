// Stand-in for the Google Play billing plug-in (GoogleIAB, GooglePurchase), written for this project.
// There is no store here: every purchase is answered unpaid (cancelled), or failed for a product that
// was never queried. Only a test's own call may set AnswerPaid; no start, setting or command does.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GooglePurchase
{
    public enum GooglePurchaseState { Purchased, Canceled, Refunded }

    public string productId;
    public GooglePurchaseState purchaseState;
}

public static class GoogleIAB
{
    public const int UserCancelled = 1;
    public const int ItemUnavailable = 4;

    public static bool AnswerPaid;

    static readonly List<string> products = new List<string>();
    static readonly List<GooglePurchase> owned = new List<GooglePurchase>();

    public static event Action billingSupportedEvent;
    public static event Action<List<GooglePurchase>> queryInventorySucceededEvent;
    public static event Action<GooglePurchase> purchaseSucceededEvent;
    public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
    public static event Action<string, int> purchaseFailedEvent;

    public static void init()
    {
        Debug.Log("GoogleIAB: init");
        billingSupportedEvent?.Invoke();
    }

    public static void queryInventory(string[] skus)
    {
        Debug.Log("GoogleIAB: queryInventory " + string.Join(",", skus));
        foreach (var sku in skus) if (!products.Contains(sku)) products.Add(sku);
        queryInventorySucceededEvent?.Invoke(new List<GooglePurchase>(owned));
    }

    public static void purchaseProduct(string sku)
    {
        Debug.Log("GoogleIAB: purchaseProduct " + sku);
        if (!products.Contains(sku))
        {
            purchaseFailedEvent?.Invoke("item unavailable: " + sku, ItemUnavailable);
        }
        else if (!AnswerPaid)
        {
            purchaseFailedEvent?.Invoke("not paid: " + sku, UserCancelled);
        }
        else
        {
            var purchase = new GooglePurchase { productId = sku, purchaseState = GooglePurchase.GooglePurchaseState.Purchased };
            owned.Add(purchase);
            purchaseSucceededEvent?.Invoke(purchase);
        }
    }

    public static void consumeProduct(string sku)
    {
        Debug.Log("GoogleIAB: consumeProduct " + sku);
        var purchase = owned.Find(p => p.productId == sku);
        if (purchase != null && owned.Remove(purchase)) consumePurchaseSucceededEvent?.Invoke(purchase);
    }
}
