// Stand-in for the app store's in-app purchase service: no store is reached. Restoring answers with
// the products bought, which is none unless a test's own call sets Purchased.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Store
{
    public static class InAppStore
    {
        /// <summary>Products the store reports as bought; only a test sets it.</summary>
        public static List<string> Purchased = new List<string>();

        public static void RestorePurchases(Action<IList<string>> onRestored)
        {
            Engine.Output("[store] restore purchases: " + (Purchased.Count == 0 ? "nothing bought" : string.Join(", ", Purchased)));
            onRestored(Purchased.ToArray());
        }
    }
}
