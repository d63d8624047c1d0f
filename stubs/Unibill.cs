// Stand-in for the Unibill store plug-in (a billing service, not rebuilt here). The store answers
// unpaid: a purchase that the game starts stays pending and owns nothing. Only the host (a test's own
// call) may complete it, as the store would after a payment.
using System;

public class PurchasableItem {
	public readonly string Id;
	public PurchasableItem(string id) { Id = id; }
	public override string ToString() { return Id; }
}

public static class Unibiller {
	public static event Action<PurchasableItem> onPurchaseComplete;
	public static PurchasableItem pending;   // read by the host: the purchase the game asked for

	public static PurchasableItem GetPurchasableItemById(string id) { return new PurchasableItem(id); }
	public static void initiatePurchase(PurchasableItem item) { pending = item; }

	// Host only: the store completes the pending purchase.
	public static void CompletePurchase() {
		PurchasableItem item = pending;
		pending = null;
		if (item != null && onPurchaseComplete != null) onPurchaseComplete(item);
	}
	internal static void Reset() { pending = null; onPurchaseComplete = null; }
}
