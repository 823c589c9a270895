// Stands in for Plugin.InAppBilling: the store connection, buying and listing purchases. Nothing is ever paid here:
// a purchase comes back Failed unless a test sets InAppBillingImplementation.TestPaysPurchases.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Plugin.InAppBilling.Abstractions;

namespace Plugin.InAppBilling.Abstractions
{
    public enum ItemType
    {
        InAppPurchase,
        Subscription
    }

    public enum PurchaseState
    {
        Purchased,
        Canceled,
        Refunded,
        Purchasing,
        Failed,
        Restored,
        Deferred,
        FreeTrial,
        PaymentPending,
        Unknown
    }

    public class InAppBillingPurchase
    {
        public string Id { get; set; }
        public DateTime TransactionDateUtc { get; set; }
        public string ProductId { get; set; }
        public bool AutoRenewing { get; set; }
        public string PurchaseToken { get; set; }
        public PurchaseState State { get; set; }
        public string Payload { get; set; }
    }

    public interface IInAppBillingVerifyPurchase
    {
        Task<bool> VerifyPurchase(string signedData, string signature, string productId = null, string transactionId = null);
    }

    public interface IInAppBilling
    {
        Task<bool> ConnectAsync(ItemType itemType = ItemType.InAppPurchase);
        Task DisconnectAsync();
        Task<InAppBillingPurchase> PurchaseAsync(string productId, ItemType itemType, string payload, IInAppBillingVerifyPurchase verifyPurchase = null);
        Task<IEnumerable<InAppBillingPurchase>> GetPurchasesAsync(ItemType itemType, IInAppBillingVerifyPurchase verifyPurchase = null);
    }
}

namespace Plugin.InAppBilling
{
    public static class CrossInAppBilling
    {
        public static IInAppBilling Current { get; } = new InAppBillingImplementation();
    }

    public class InAppBillingImplementation : IInAppBilling
    {
        // Only test code sets this; then purchases come back paid.
        public static bool TestPaysPurchases;

        readonly List<(ItemType type, InAppBillingPurchase purchase)> _purchases = new List<(ItemType, InAppBillingPurchase)>();
        bool _connected;

        /// <summary>
        /// Always reports success, while the real plugin returns false when the store cannot be
        /// reached.
        /// </summary>
        public Task<bool> ConnectAsync(ItemType itemType = ItemType.InAppPurchase) => Task.FromResult(_connected = true);

        public Task DisconnectAsync()
        {
            _connected = false;
            return Task.CompletedTask;
        }

        public Task<InAppBillingPurchase> PurchaseAsync(string productId, ItemType itemType, string payload, IInAppBillingVerifyPurchase verifyPurchase = null)
        {
            if (!_connected)
                throw new InvalidOperationException("You are not connected to the store.");
            var paid = TestPaysPurchases;
            var purchase = new InAppBillingPurchase
            {
                Id = Guid.NewGuid().ToString("N"),
                ProductId = productId,
                Payload = payload,
                TransactionDateUtc = DateTime.UtcNow,
                AutoRenewing = paid && itemType == ItemType.Subscription,
                PurchaseToken = paid ? Guid.NewGuid().ToString("N") : null,
                State = paid ? PurchaseState.Purchased : PurchaseState.Failed
            };
            if (paid)
                lock (_purchases)
                    _purchases.Add((itemType, purchase));
            return Task.FromResult(purchase);
        }

        /// <summary>
        /// Purchases live only in this object's memory, so a new process sees none, unlike the
        /// store, which returns the account's owned items.
        /// </summary>
        public Task<IEnumerable<InAppBillingPurchase>> GetPurchasesAsync(ItemType itemType, IInAppBillingVerifyPurchase verifyPurchase = null)
        {
            if (!_connected)
                throw new InvalidOperationException("You are not connected to the store.");
            lock (_purchases)
                return Task.FromResult<IEnumerable<InAppBillingPurchase>>(_purchases.Where(p => p.type == itemType).Select(p => p.purchase).ToList());
        }
    }
}
