// Stand-in for Unibill's Unibiller (Unibill is not available here): reads the inventory from the
// TextAsset "unibillInventory.json", reports ready, lists the products and answers as the store
// would, a frame later. The billing stand-in answers unpaid: a purchase fails and nothing is owned,
// unless a test sets AnswersPaid.
using System;
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json.Linq;
using Unibill;
using UnityEngine;

public static class Unibiller
{
    /// <summary>
    /// When true, a purchase completes and the item is owned; when false (always, unless a test
    /// sets it) the store answers unpaid and the purchase fails.
    /// </summary>
    public static bool AnswersPaid = false;

    public static event Action<UnibillState> onBillerReady;
    public static event Action<bool> onTransactionsRestored;
    public static event Action<PurchasableItem> onPurchaseFailed;
#pragma warning disable 0067 // the store here never cancels or defers a purchase
    public static event Action<PurchasableItem> onPurchaseCancelled;
    public static event Action<PurchasableItem> onPurchaseDeferred;
#pragma warning restore 0067
    public static event Action<PurchaseEvent> onPurchaseCompleteEvent;

    private static PurchasableItem[] sItems = new PurchasableItem[0];
    private static readonly List<string> sOwned = new List<string>();

    public static PurchasableItem[] AllPurchasableItems
    {
        get { return (PurchasableItem[])sItems.Clone(); }
    }

    /// <summary>1 when the item is owned, else 0 (the store answers unpaid).</summary>
    public static int GetPurchaseCount(PurchasableItem pItem)
    {
        return sOwned.Contains(pItem.LocalId) ? 1 : 0;
    }

    /// <summary>
    /// Reads the inventory, { "products": [ { "id", "name", "price", "currency" (ISO code) } ] },
    /// and reports onBillerReady in the next frame: SUCCESS, or CRITICAL_ERROR when the inventory
    /// is missing or unreadable. Nothing is owned at the start.
    /// </summary>
    public static void Initialise()
    {
        sOwned.Clear();
        sItems = new PurchasableItem[0];
        UnibillState tState = UnibillState.SUCCESS;
        TextAsset tInventory = Resources.Load("unibillInventory.json") as TextAsset;
        try
        {
            List<PurchasableItem> tItems = new List<PurchasableItem>();
            foreach (JObject tProduct in (JArray)JObject.Parse(tInventory.text)["products"])
            {
                tItems.Add(new PurchasableItem((string)tProduct["id"], (string)tProduct["name"],
                    decimal.Parse((string)tProduct["price"], CultureInfo.InvariantCulture), (string)tProduct["currency"]));
            }
            sItems = tItems.ToArray();
        }
        catch (Exception tException)
        {
            Debug.LogError("Unibill: the inventory unibillInventory.json is missing or unreadable: " + tException.Message);
            tState = UnibillState.CRITICAL_ERROR;
        }
        Engine.Log("plugin", "Unibill Initialise: " + sItems.Length + " products, " + tState);
        NativeCallbacks.Later(delegate
        {
            if (onBillerReady != null) onBillerReady(tState);
        });
    }

    /// <summary>
    /// Asks the store to buy the item; the answer comes in the next frame: onPurchaseFailed
    /// (unpaid), or with AnswersPaid onPurchaseCompleteEvent and the item owned.
    /// </summary>
    public static void initiatePurchase(PurchasableItem pItem)
    {
        bool tPaid = AnswersPaid;
        Engine.Log("plugin", "Unibill initiatePurchase " + pItem.LocalId + " -> " + (tPaid ? "paid" : "failed (unpaid)"));
        NativeCallbacks.Later(delegate
        {
            if (!tPaid)
            {
                if (onPurchaseFailed != null) onPurchaseFailed(pItem);
                return;
            }
            sOwned.Add(pItem.LocalId);
            RaiseCompleted(pItem);
        });
    }

    /// <summary>
    /// Reports the owned items again (onPurchaseCompleteEvent each), then onTransactionsRestored,
    /// in the next frame.
    /// </summary>
    public static void restoreTransactions()
    {
        Engine.Log("plugin", "Unibill restoreTransactions");
        NativeCallbacks.Later(delegate
        {
            foreach (PurchasableItem tItem in sItems)
            {
                if (GetPurchaseCount(tItem) > 0) RaiseCompleted(tItem);
            }
            if (onTransactionsRestored != null) onTransactionsRestored(true);
        });
    }

    private static void RaiseCompleted(PurchasableItem pItem)
    {
        if (onPurchaseCompleteEvent != null) onPurchaseCompleteEvent(new PurchaseEvent(pItem, "{\"productId\":\"" + pItem.LocalId + "\"}"));
    }
}
