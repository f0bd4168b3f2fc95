// Stand-in for Unibill's PurchasableItem (Unibill is not available here): one product of the
// inventory with its store price.
using System.Globalization;

public class PurchasableItem
{
    public PurchasableItem(string pId, string pName, decimal pPrice, string pIsoCurrencySymbol)
    {
        LocalId = pId;
        name = pName;
        priceInLocalCurrency = pPrice;
        isoCurrencySymbol = pIsoCurrencySymbol;
        string tAmount = pPrice.ToString("0.00", CultureInfo.InvariantCulture);
        localizedPriceString = pIsoCurrencySymbol == "USD" ? "$" + tAmount : tAmount + " " + pIsoCurrencySymbol;
    }

    /// <summary>The id in the platform's store (the inventory's id).</summary>
    public string LocalId { get; private set; }
    public string name { get; private set; }
    /// <summary>As the store shows it: "$1.99", or "1.99 EUR" for other currencies.</summary>
    public string localizedPriceString { get; private set; }
    public decimal priceInLocalCurrency { get; private set; }
    public string isoCurrencySymbol { get; private set; }
}
