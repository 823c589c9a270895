/*
 * Separates one-off in-app items (0), the default in billing calls, from subscriptions (1).
 */
namespace CyleRia.FireTV.Models
{
    using Android.Runtime;

    [Preserve(AllMembers = true)]
    public enum ItemType
    {
        InAppPurchase = 0,
        Subscription = 1
    }
}
