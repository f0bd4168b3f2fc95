// Stand-in for Unibill's PurchaseEvent (Unibill is not available here): a completed purchase (or
// one reported again by a restore) with its receipt.
namespace Unibill
{
    public class PurchaseEvent
    {
        public PurchaseEvent(PurchasableItem pPurchasedItem, string pReceipt)
        {
            PurchasedItem = pPurchasedItem;
            Receipt = pReceipt;
        }

        public PurchasableItem PurchasedItem { get; private set; }
        public string Receipt { get; private set; }
    }
}
