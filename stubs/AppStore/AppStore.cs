// Stand-in for the app store's billing: not rebuilt. It answers every purchase unpaid and
// restores nothing; only a test's own call (Paid, visible to the tests alone) makes it pay.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AppStore
{
    public static class Billing
    {
        internal static bool Paid;
        private static readonly List<string> bought = new List<string>();

        public static void Purchase(string productId, Action<bool> onResult)
        {
            EngineHost.Events.Add($"app store purchase {productId}: {(Paid ? "paid" : "unpaid")}");
            if (Paid)
                bought.Add(productId);
            onResult(Paid);
        }

        public static void Restore(Action<IEnumerable<string>> onRestored)
        {
            EngineHost.Events.Add("app store restore");
            onRestored(Paid ? bought.ToArray() : Array.Empty<string>());
        }
    }
}
