/*
 * Base of the app's store adapters behind IInAppBilling, over the billing plugin
 * (Plugin.InAppBilling). A purchase the store does not report as purchased or restored throws
 * InAppBillingPurchaseException (UserCancelled when the store says cancelled), so no token of an
 * unpaid purchase reaches the backend. Offers and prices come from the backend, and the app sells
 * subscriptions only, so products are not listed and nothing is consumed here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CyleRia.FireTV.Contracts;
using CyleRia.FireTV.Models;
using Plugin.InAppBilling;
using Store = Plugin.InAppBilling.Abstractions;

namespace CyleRia.FireTV.Services
{
    /// <summary>
    /// Each method reads CrossInAppBilling.Current at call time, and no method stores anything in a
    /// field. ToResult is the only member a subclass can override.
    /// </summary>
    public abstract class InAppBillingStoreAdapter : IInAppBilling
    {
        public Task<List<InAppBillingProduct>> GetProductsAsync(List<string> ProductIds, ItemType itemType = ItemType.InAppPurchase)
            => throw new NotSupportedException("Offers and prices come from the backend.");

        public async Task<PurchaseResult> PurchaseAsync(string productId, ItemType itemType = ItemType.InAppPurchase, string payload = null, IInAppBillingVerifyPurchase verifyPurchase = null)
        {
            var purchase = await CrossInAppBilling.Current.PurchaseAsync(productId, ToStore(itemType), payload, Wrap(verifyPurchase));
            // A null purchase also gives GeneralError, since purchase?.State is then null and not
            // Canceled. For example, Canceled gives UserCancelled, while Failed or PaymentPending
            // gives GeneralError.
            if (purchase == null || (purchase.State != Store.PurchaseState.Purchased && purchase.State != Store.PurchaseState.Restored))
            {
                throw new InAppBillingPurchaseException(purchase?.State == Store.PurchaseState.Canceled ? PurchaseError.UserCancelled : PurchaseError.GeneralError);
            }
            return ToResult(purchase);
        }

        public async Task<List<PurchaseResult>> GetPurchasesAsync(ItemType itemType = ItemType.InAppPurchase, IInAppBillingVerifyPurchase verifyPurchase = null, string verifyOnlyProductId = null)
        {
            // Every store purchase is mapped, whatever its state; callers such as
            // CheckIfUserHasActiveSubscriptionAsync filter by state themselves.
            var purchases = await CrossInAppBilling.Current.GetPurchasesAsync(ToStore(itemType), Wrap(verifyPurchase));
            return purchases.Select(ToResult).ToList();
        }

        public async Task<bool> CheckIfUserHasActiveSubscriptionAsync(string subscriptionId, ItemType itemType = ItemType.InAppPurchase)
        {
            // Active means a purchase of this product in state Purchased or Restored. For "sub",
            // the pair (sub, Refunded) and (sub, Purchased) gives true, but (sub, FreeTrial) alone
            // gives false.
            return (await GetPurchasesAsync(itemType)).Any(p => p.ProductId == subscriptionId && (p.PurchaseState == PurchaseState.Purchased || p.PurchaseState == PurchaseState.Restored));
        }

        /// <summary>
        /// History is the same list GetPurchasesAsync returns.
        /// </summary>
        public Task<List<PurchaseResult>> GetPurchaseHistoryAsync(ItemType itemType = ItemType.InAppPurchase) => GetPurchasesAsync(itemType);

        public Task<bool> ConnectAsync() => CrossInAppBilling.Current.ConnectAsync();

        public bool Disconnect()
        {
            // The returned task is not awaited, so true comes back as soon as the disconnect
            // starts, whatever its outcome.
            CrossInAppBilling.Current.DisconnectAsync();
            return true;
        }

        public Task<PurchaseResult> ConsumePurchaseAsync(string productId, string purchaseToken)
            => throw new NotSupportedException("Only subscriptions are sold; nothing is consumed.");

        public Task<PurchaseResult> ConsumePurchaseAsync(string productId, ItemType itemType, string payload, IInAppBillingVerifyPurchase verifyPurchase = null)
            => throw new NotSupportedException("Only subscriptions are sold; nothing is consumed.");

        /// <summary>
        /// Forwards only the Id; a null purchase throws NullReferenceException here.
        /// </summary>
        public Task<bool> FinishTransaction(PurchaseResult purchase) => FinishTransaction(purchase.Id);

        public async Task<bool> FinishTransaction(string purchaseId)
        {
            // Only checks whether the store lists a subscription with this Id; no store call here
            // finishes or acknowledges a purchase.
            return (await GetPurchasesAsync(ItemType.Subscription)).Any(p => p.Id == purchaseId);
        }

        public async Task<bool> VerifyPreviousPurchaseAsync(ItemType itemType, IInAppBillingVerifyPurchase verifyPurchase, string productId)
        {
            // A purchase in any state counts, including Cancelled or Refunded, unlike in
            // CheckIfUserHasActiveSubscriptionAsync.
            return (await GetPurchasesAsync(itemType, verifyPurchase)).Any(p => p.ProductId == productId);
        }

        /// <summary>
        /// Disposing just disconnects, with the same unawaited call.
        /// </summary>
        public void Dispose() => Disconnect();

        /// <summary>
        /// UserId and ConsumptionState keep their defaults; InAppBillingAmazonImpl sets UserId and
        /// replaces PurchaseToken.
        /// </summary>
        protected virtual PurchaseResult ToResult(Store.InAppBillingPurchase purchase) => new PurchaseResult
        {
            Id = purchase.Id,
            ProductId = purchase.ProductId,
            TransactionDateUtc = purchase.TransactionDateUtc,
            PurchaseToken = purchase.PurchaseToken,
            Payload = purchase.Payload,
            AutoRenewing = purchase.AutoRenewing,
            PurchaseState = ToState(purchase.State),
        };

        /// <summary>
        /// Any value other than Subscription, InAppPurchase included, maps to the store's
        /// InAppPurchase.
        /// </summary>
        static Store.ItemType ToStore(ItemType itemType) => itemType == ItemType.Subscription ? Store.ItemType.Subscription : Store.ItemType.InAppPurchase;

        static PurchaseState ToState(Store.PurchaseState state)
        {
            switch (state)
            {
                case Store.PurchaseState.Purchased: return PurchaseState.Purchased;
                case Store.PurchaseState.Restored: return PurchaseState.Restored;
                case Store.PurchaseState.Canceled: return PurchaseState.Cancelled;
                case Store.PurchaseState.Refunded: return PurchaseState.Refunded;
                case Store.PurchaseState.Purchasing: return PurchaseState.Purchasing;
                // The two enums name some states differently: Canceled becomes Cancelled and
                // Deferred becomes Pending.
                case Store.PurchaseState.Deferred: return PurchaseState.Pending;
                case Store.PurchaseState.FreeTrial: return PurchaseState.FreeTrial;
                case Store.PurchaseState.PaymentPending: return PurchaseState.PaymentPending;
                case Store.PurchaseState.Failed: return PurchaseState.Failed;
                // Any store state not listed above becomes Unspecified, which
                // CheckIfUserHasActiveSubscriptionAsync treats as inactive.
                default: return PurchaseState.Unspecified;
            }
        }

        /// <summary>
        /// A null verifier is passed on as null rather than being wrapped.
        /// </summary>
        static Store.IInAppBillingVerifyPurchase Wrap(IInAppBillingVerifyPurchase verifyPurchase) => verifyPurchase == null ? null : new VerifyPurchase(verifyPurchase);

        /// <summary>
        /// Adapts the app's verifier interface to the plugin's, forwarding all four arguments
        /// unchanged and returning the app verifier's task.
        /// </summary>
        class VerifyPurchase : Store.IInAppBillingVerifyPurchase
        {
            readonly IInAppBillingVerifyPurchase _verifyPurchase;

            public VerifyPurchase(IInAppBillingVerifyPurchase verifyPurchase) => _verifyPurchase = verifyPurchase;

            /// <summary>
            /// Explicit implementation, so this method can be called only through the plugin's
            /// interface.
            /// </summary>
            Task<bool> Store.IInAppBillingVerifyPurchase.VerifyPurchase(string signedData, string signature, string productId, string transactionId)
                => _verifyPurchase.VerifyPurchase(signedData, signature, productId, transactionId);
        }
    }
}
