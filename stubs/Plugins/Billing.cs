// Stand-in for the Unibill and Google in-app billing plug-ins: an app store that answers unpaid.
// Every purchase ends cancelled and a restore restores nothing.
using System;
using System.Collections.Generic;

public enum UnibillState { SUCCESS, SUCCESS_WITH_ERRORS, CRITICAL_ERROR }

public class PurchasableItem
{
    public string Id;
    public override string ToString() { return Id; }
}

public static class Unibiller
{
    private static readonly Dictionary<string, PurchasableItem> items = new Dictionary<string, PurchasableItem>();

    public static event Action<UnibillState> onBillerReady;
    public static event Action<PurchasableItem> onPurchaseComplete;
    public static event Action<PurchasableItem> onPurchaseCancelled;
    public static event Action<PurchasableItem> onPurchaseFailed;
    public static event Action<bool> onTransactionsRestored;

    public static void Initialise()
    {
        Console.WriteLine("Billing: ready");
        if (onBillerReady != null) onBillerReady(UnibillState.SUCCESS);
    }

    public static PurchasableItem GetPurchasableItemById(string id)
    {
        if (!items.ContainsKey(id)) items[id] = new PurchasableItem { Id = id };
        return items[id];
    }

    public static void initiatePurchase(PurchasableItem item)
    {
        // Every purchase is cancelled at once in this stub, with no store dialog; the real biller
        // raises complete, cancelled or failed after the user's choice.
        Console.WriteLine("Billing: purchase of " + item + " not paid, cancelled");
        if (onPurchaseCancelled != null) onPurchaseCancelled(item);
    }

    public static void restoreTransactions()
    {
        Console.WriteLine("Billing: nothing to restore");
        // Restore always reports false here and restores nothing.
        if (onTransactionsRestored != null) onTransactionsRestored(false);
    }
}

public static class GoogleIAB
{
    public static void init(string publicKey) { Console.WriteLine("Google billing: init"); }
    public static void enableLogging(bool enable) { Console.WriteLine("Google billing: logging " + enable); }
    public static void queryInventory(string[] skus) { Console.WriteLine("Google billing: inventory of " + string.Join(", ", skus) + ": nothing owned"); }
    public static void consumeProducts(string[] skus) { Console.WriteLine("Google billing: nothing to consume of " + string.Join(", ", skus)); }
}
