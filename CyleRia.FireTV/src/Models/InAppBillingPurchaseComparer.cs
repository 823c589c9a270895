/*
 * Defers equality and hashing entirely to PurchaseResult itself, so x must be non-null; Preserve
 * keeps its members from being removed by the linker.
 */
using Android.Runtime;
using System.Collections.Generic;

namespace CyleRia.FireTV.Models
{
    [Preserve(AllMembers = true)]
    public class InAppBillingPurchaseComparer : IEqualityComparer<PurchaseResult>
    {
        public bool Equals(PurchaseResult x, PurchaseResult y)
        {
            return x.Equals(y);
        }

        public int GetHashCode(PurchaseResult x)
        {
            return x.GetHashCode();
        }
    }
}
