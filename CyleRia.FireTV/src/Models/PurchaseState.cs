/*
 * Purchase outcomes with fixed values from 0 to 12, all kept from linker trimming, and Unspecified
 * is 0, the value of an unset field.
 */
namespace CyleRia.FireTV.Models
{
    using Android.Runtime;

    [Preserve(AllMembers = true)]
    public enum PurchaseState
    {
        Unspecified = 0,
        Purchased = 1,
        Pending = 2,
        Failed = 3,
        Cancelled = 4,
        NotAknowledged = 5,
        Restored = 6,
        Refunded = 7,
        Purchasing = 8,
        FreeTrial = 9,
        PaymentPending = 10,
        AlreadyOwned = 11,
        InsufficentQuantity = 12,
    }
}
