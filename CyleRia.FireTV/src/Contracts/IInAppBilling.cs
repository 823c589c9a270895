/*
 * Store billing contract, disposable, that lists products, buys, restores and consumes purchases,
 * and checks subscriptions. Connection is handled through ConnectAsync and Disconnect, and most
 * calls default to one-off in-app items unless ItemType.Subscription is passed. Purchase checks go
 * through an optional IInAppBillingVerifyPurchase, which keeps signature verification outside this
 * contract.
 */
namespace CyleRia.FireTV.Contracts
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Android.Runtime;
    using CyleRia.FireTV.Models;

    /// <summary>
    /// Preserve with AllMembers stops the Xamarin linker from removing any member of this interface
    /// when it trims unused code, including members reached only through reflection.
    /// </summary>
    [Preserve(AllMembers = true)]
    public interface IInAppBilling : IDisposable
    {
        /// <summary>
        /// Gets the products with price asynchronously for a given set of product ids.
        /// </summary>
        /// <returns>The products async.</returns>
        /// <param name="ProductIds">Product identifiers.</param>
        /// <param name="itemType">Item type.</param>
        Task<List<InAppBillingProduct>> GetProductsAsync(List<string> ProductIds, ItemType itemType = ItemType.InAppPurchase);

        /// <summary>
        /// Buy a specifc product or subscription for a given product id
        /// </summary>
        /// <param name="productId">Product identifier.</param>
        /// <param name="itemType">Item type.</param>
        /// <param name="payload">A string that will uniquely identify this purchase request.</param>
        /// <param name="verifyPurchase">Verify purchase.</param>
        Task<PurchaseResult> PurchaseAsync(string productId, ItemType itemType = ItemType.InAppPurchase, string payload = null, IInAppBillingVerifyPurchase verifyPurchase = null);

        /// <summary>
        /// Restore all previous purchases (consumables will be not included.. Google will only include purchases of products that have purchases that are not consumed yet)
        /// </summary>
        /// <param name="itemType">Item type.</param>
        /// <param name="verifyPurchase">Verify purchase.</param>
        /// <param name="verifyOnlyProductId">Verify only product identifier.</param>
        Task<List<PurchaseResult>> GetPurchasesAsync(ItemType itemType = ItemType.InAppPurchase, IInAppBillingVerifyPurchase verifyPurchase = null, string verifyOnlyProductId = null);

        /// <summary>
        /// Check to see if the user has an active subscription 
        /// </summary>
        /// <param name="subscriptionId">The subscription id to verify</param>
        /// <param name="itemType">Item type.</param>
        Task<bool> CheckIfUserHasActiveSubscriptionAsync(string subscriptionId, ItemType itemType = ItemType.InAppPurchase);

        /// <summary>
        /// Gets ALL the purchases user has previously paid for (includes finished consumable purchases)
        /// http://stackoverflow.com/questions/25273804/getbuyintent-returns-already-owned-item
        /// </summary>
        /// <param name="itemType">Item type.</param>
        Task<List<PurchaseResult>> GetPurchaseHistoryAsync(ItemType itemType = ItemType.InAppPurchase);

        /// <summary>
        /// Returns whether a connection was made, and Disconnect on the next line reports its own
        /// success as a bool.
        /// </summary>
        Task<bool> ConnectAsync();
        bool Disconnect();

        /// <summary>
        /// Consumes a purchase identified by its product id and the purchase token issued with it,
        /// and returns the resulting PurchaseResult.
        /// </summary>
        Task<PurchaseResult> ConsumePurchaseAsync(string productId, string purchaseToken);

        /// <summary>
        /// Overload that takes an item type and payload in place of a purchase token, with an
        /// optional verifier.
        /// </summary>
        Task<PurchaseResult> ConsumePurchaseAsync(string productId, ItemType itemType, string payload, IInAppBillingVerifyPurchase verifyPurchase = null);

        /// <summary>
        /// The two FinishTransaction overloads take either a whole PurchaseResult or just a
        /// purchase id, and each reports success as a bool.
        /// </summary>
        Task<bool> FinishTransaction(PurchaseResult purchase);

        Task<bool> FinishTransaction(string purchaseId);

        /// <summary>
        /// Unlike GetPurchasesAsync, the verifier and product id must be passed here, and the
        /// answer is a single bool.
        /// </summary>
        Task<bool> VerifyPreviousPurchaseAsync(ItemType itemType, IInAppBillingVerifyPurchase verifyPurchase, string productId);
    }
}
