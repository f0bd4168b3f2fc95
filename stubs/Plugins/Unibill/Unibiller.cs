// Stand-in for Unibill's Unibiller (Unibill is not available here): reads the inventory from the
// TextAsset "unibillInventory.json", reports ready, lists the products and answers as the store
// would, a frame later. The billing stand-in answers unpaid: a purchase fails and nothing is owned,
// unless a test sets AnswersPaid.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json.Linq;
using Unibill;
using UnityEngine;

public static class Unibiller
{
    /// <summary>The Resources name of the inventory (the file unibillInventory.json.txt).</summary>
    public const string InventoryResourceName = "unibillInventory.json";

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
    public static event Action<PurchasableItem> onPurchaseComplete;
    public static event Action<PurchaseEvent> onPurchaseCompleteEvent;

    private static PurchasableItem[] sItems = new PurchasableItem[0];
    private static readonly Dictionary<string, int> sOwned = new Dictionary<string, int>();
    private static readonly List<string> sErrors = new List<string>();
    private static bool sInitialised;
    private static int sNextTransaction = 1;

    #region Inventory
    public static PurchasableItem[] AllPurchasableItems
    {
        get { return (PurchasableItem[])sItems.Clone(); }
    }

    public static PurchasableItem[] AllNonConsumablePurchasableItems
    {
        get { return Array.FindAll(sItems, delegate(PurchasableItem pItem) { return pItem.PurchaseType == PurchaseType.NonConsumable; }); }
    }

    public static PurchasableItem[] AllConsumablePurchasableItems
    {
        get { return Array.FindAll(sItems, delegate(PurchasableItem pItem) { return pItem.PurchaseType == PurchaseType.Consumable; }); }
    }

    public static string[] Errors
    {
        get { return sErrors.ToArray(); }
    }

    public static PurchasableItem GetPurchasableItemById(string pId)
    {
        return Array.Find(sItems, delegate(PurchasableItem pItem) { return pItem.Id == pId; });
    }

    /// <summary>How many times the item is owned (0: the store answers unpaid).</summary>
    public static int GetPurchaseCount(PurchasableItem pItem)
    {
        return pItem == null ? 0 : GetPurchaseCount(pItem.Id);
    }

    public static int GetPurchaseCount(string pId)
    {
        int tCount;
        return pId != null && sOwned.TryGetValue(pId, out tCount) ? tCount : 0;
    }

    /// <summary>
    /// Reads the inventory and reports onBillerReady in the next frame: SUCCESS, or
    /// CRITICAL_ERROR when the inventory is missing or unreadable. Nothing is owned at the start.
    /// </summary>
    public static void Initialise()
    {
        sErrors.Clear();
        sOwned.Clear();
        sItems = new PurchasableItem[0];
        UnibillState tState = UnibillState.SUCCESS;
        TextAsset tInventory = Resources.Load(InventoryResourceName) as TextAsset;
        if (tInventory == null)
        {
            sErrors.Add("Inventory " + InventoryResourceName + " not found in Resources");
            tState = UnibillState.CRITICAL_ERROR;
        }
        else
        {
            try
            {
                sItems = ReadInventory(tInventory.text).ToArray();
            }
            catch (Exception tException)
            {
                sErrors.Add("Inventory " + InventoryResourceName + " unreadable: " + tException.Message);
                tState = UnibillState.CRITICAL_ERROR;
            }
        }
        sInitialised = tState != UnibillState.CRITICAL_ERROR;
        Engine.Log("plugin", "Unibill Initialise: " + sItems.Length + " products, " + tState);
        Later(delegate
        {
            if (onBillerReady != null) onBillerReady(tState);
        });
    }

    /// <summary>
    /// Products as a JSON array, or an object whose "products" / "purchasableItems" is an array or
    /// a map from id to product. A product: "id" (or "@id", or its key), "name", "description",
    /// "price", "currency" (ISO code), optional "localizedPriceString" and "purchaseType".
    /// </summary>
    private static List<PurchasableItem> ReadInventory(string pJson)
    {
        JToken tRoot = JToken.Parse(pJson);
        JToken tProducts = tRoot;
        if (tRoot is JObject)
        {
            JObject tObject = (JObject)tRoot;
            tProducts = tObject["products"] ?? tObject["purchasableItems"] ?? tObject["items"];
            if (tProducts == null) throw new FormatException("no \"products\" in the inventory");
        }
        List<PurchasableItem> tItems = new List<PurchasableItem>();
        if (tProducts is JArray)
        {
            foreach (JToken tProduct in (JArray)tProducts) tItems.Add(ReadProduct(tProduct as JObject, null));
        }
        else if (tProducts is JObject)
        {
            foreach (JProperty tProperty in ((JObject)tProducts).Properties()) tItems.Add(ReadProduct(tProperty.Value as JObject, tProperty.Name));
        }
        else
        {
            throw new FormatException("the products are neither a list nor a map");
        }
        return tItems;
    }

    private static PurchasableItem ReadProduct(JObject pProduct, string pKey)
    {
        if (pProduct == null) throw new FormatException("a product is not an object");
        string tId = Text(pProduct, "id", "@id", "localId") ?? pKey;
        if (string.IsNullOrEmpty(tId)) throw new FormatException("a product has no id");
        decimal tPrice = 0m;
        string tPriceText = Text(pProduct, "price", "priceInLocalCurrency");
        if (tPriceText != null) tPrice = decimal.Parse(tPriceText, NumberStyles.Number, CultureInfo.InvariantCulture);
        PurchaseType tType = PurchaseType.NonConsumable;
        string tTypeText = Text(pProduct, "purchaseType", "@purchaseType");
        if (tTypeText != null) tType = (PurchaseType)Enum.Parse(typeof(PurchaseType), tTypeText, true);
        return new PurchasableItem(tId, tType, Text(pProduct, "name", "title"), Text(pProduct, "description"),
            tPrice, Text(pProduct, "currency", "isoCurrencySymbol"), Text(pProduct, "localizedPriceString", "priceString"));
    }

    private static string Text(JObject pObject, params string[] pNames)
    {
        foreach (string tName in pNames)
        {
            JToken tValue = pObject[tName];
            if (tValue != null && tValue.Type != JTokenType.Null) return tValue.Type == JTokenType.Float ? ((double)tValue).ToString("R", CultureInfo.InvariantCulture) : (string)tValue;
        }
        return null;
    }
    #endregion

    #region Store
    /// <summary>
    /// Asks the store to buy the item; the answer comes in the next frame: onPurchaseFailed
    /// (unpaid), or with AnswersPaid onPurchaseCompleteEvent and the item owned.
    /// </summary>
    public static void initiatePurchase(PurchasableItem pItem, string pDeveloperPayload)
    {
        if (pItem == null)
        {
            Debug.LogError("Unibill: Trying to purchase null PurchasableItem");
            return;
        }
        bool tPaid = AnswersPaid && sInitialised;
        Engine.Log("plugin", "Unibill initiatePurchase " + pItem.Id + " -> " + (tPaid ? "paid" : "failed (unpaid)"));
        Later(delegate
        {
            if (!tPaid)
            {
                if (onPurchaseFailed != null) onPurchaseFailed(pItem);
                return;
            }
            sOwned[pItem.Id] = GetPurchaseCount(pItem.Id) + 1;
            RaiseCompleted(pItem, true);
        });
    }

    public static void initiatePurchase(PurchasableItem pItem)
    {
        initiatePurchase(pItem, string.Empty);
    }

    public static void initiatePurchase(string pId)
    {
        PurchasableItem tItem = GetPurchasableItemById(pId);
        if (tItem == null)
        {
            Debug.LogError("Unibill: Unknown purchasable item:" + pId);
            return;
        }
        initiatePurchase(tItem, string.Empty);
    }

    /// <summary>
    /// Reports the owned items again (onPurchaseCompleteEvent each), then onTransactionsRestored,
    /// in the next frame.
    /// </summary>
    public static void restoreTransactions()
    {
        Engine.Log("plugin", "Unibill restoreTransactions");
        Later(delegate
        {
            foreach (PurchasableItem tItem in sItems)
            {
                if (GetPurchaseCount(tItem) > 0) RaiseCompleted(tItem, false);
            }
            if (onTransactionsRestored != null) onTransactionsRestored(sInitialised);
        });
    }

    public static void clearTransactions()
    {
        sOwned.Clear();
    }

    private static void RaiseCompleted(PurchasableItem pItem, bool pIsNew)
    {
        string tTransaction = "transaction." + (sNextTransaction++).ToString(CultureInfo.InvariantCulture);
        string tReceipt = "{\"productId\":\"" + pItem.Id + "\",\"orderId\":\"" + tTransaction + "\"}";
        if (onPurchaseComplete != null) onPurchaseComplete(pItem);
        if (onPurchaseCompleteEvent != null) onPurchaseCompleteEvent(new PurchaseEvent(pItem, pIsNew, tReceipt, tTransaction));
    }
    #endregion

    #region The next frame
    /// <summary>Runs the store's answers a frame later, as the store's callbacks arrive.</summary>
    private sealed class StoreCallbacks : MonoBehaviour
    {
        public IEnumerator Run(Action pAction)
        {
            yield return null;
            pAction();
        }
    }

    private static StoreCallbacks sCallbacks;

    private static void Later(Action pAction)
    {
        if (sCallbacks == null)
        {
            GameObject tGo = new GameObject("Unibiller");
            UnityEngine.Object.DontDestroyOnLoad(tGo);
            sCallbacks = tGo.AddComponent<StoreCallbacks>();
        }
        sCallbacks.StartCoroutine(sCallbacks.Run(pAction));
    }
    #endregion
}
