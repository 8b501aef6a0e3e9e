// Stand-in for Google Play in-app billing. It answers every purchase unpaid; only a test's own call
// (the internal paid switch) makes it answer paid. A paid product is owned until it is consumed.
using System;
using System.Collections.Generic;

public static class GoogleIAB
{
    internal static bool paid;
    static List<string> owned = new List<string>();

    public static void purchaseProduct(string sku, Action<bool> purchased)
    {
        if (paid) owned.Add(sku);
        purchased(paid);
    }

    /// <summary>True when an owned product was consumed.</summary>
    public static bool consumeProduct(string sku) { return owned.Remove(sku); }
}
