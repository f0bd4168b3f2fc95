// Stand-in for Unibill's PurchasableItem (Unibill is not available here): one product of the
// inventory with its store price.
using System;
using System.Globalization;

public class PurchasableItem
{
    public PurchasableItem(string pId, PurchaseType pPurchaseType, string pName, string pDescription, decimal pPrice, string pIsoCurrencySymbol, string pLocalizedPriceString)
    {
        Id = pId ?? string.Empty;
        LocalId = Id;
        PurchaseType = pPurchaseType;
        name = pName ?? Id;
        description = pDescription ?? string.Empty;
        localizedTitle = name;
        localizedDescription = description;
        priceInLocalCurrency = pPrice;
        isoCurrencySymbol = pIsoCurrencySymbol ?? string.Empty;
        localizedPriceString = string.IsNullOrEmpty(pLocalizedPriceString) ? FormatPrice(pPrice, isoCurrencySymbol) : pLocalizedPriceString;
        localizedPrice = localizedPriceString;
    }

    /// <summary>The id in the inventory.</summary>
    public string Id { get; private set; }
    /// <summary>The id in the platform's store (the same here).</summary>
    public string LocalId { get; private set; }
    public PurchaseType PurchaseType { get; private set; }
    public string name { get; private set; }
    public string description { get; private set; }
    public string localizedTitle { get; private set; }
    public string localizedDescription { get; private set; }
    public string localizedPrice { get; private set; }
    public string localizedPriceString { get; private set; }
    public decimal priceInLocalCurrency { get; private set; }
    public string isoCurrencySymbol { get; private set; }

    public bool AvailableToPurchase
    {
        get { return true; }
    }

    /// <summary>As a store shows it: "$1.99", "€0.99", or "1.99 XYZ" for other currencies.</summary>
    internal static string FormatPrice(decimal pPrice, string pIsoCurrencySymbol)
    {
        string tAmount = pPrice.ToString(pIsoCurrencySymbol == "JPY" ? "0" : "0.00", CultureInfo.InvariantCulture);
        switch (pIsoCurrencySymbol)
        {
            case "USD": return "$" + tAmount;
            case "EUR": return "\u20AC" + tAmount;
            case "GBP": return "\u00A3" + tAmount;
            case "JPY":
            case "CNY": return "\u00A5" + tAmount;
            default: return string.IsNullOrEmpty(pIsoCurrencySymbol) ? tAmount : tAmount + " " + pIsoCurrencySymbol;
        }
    }

    public override string ToString()
    {
        return Id + " (" + localizedPriceString + ")";
    }
}

public enum PurchaseType
{
    Consumable,
    NonConsumable,
    Subscription,
}
