// Stand-in for Unibill's PurchaseEvent (Unibill is not available here): a completed purchase (or
// one reported again by a restore) with its receipt.
namespace Unibill
{
    public class PurchaseEvent
    {
        public PurchaseEvent(PurchasableItem pPurchasedItem, bool pIsNewPurchase, string pReceipt, string pTransactionId)
        {
            PurchasedItem = pPurchasedItem;
            IsNewPurchase = pIsNewPurchase;
            Receipt = pReceipt;
            TransactionId = pTransactionId;
        }

        public PurchasableItem PurchasedItem { get; private set; }
        public bool IsNewPurchase { get; private set; }
        public string Receipt { get; private set; }
        public string TransactionId { get; private set; }
    }
}
