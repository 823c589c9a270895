/*
 * Amazon Appstore adapter (Fire TV): the backend receives the store user and the receipt id
 * ("UID: ... RID: ..."), so the receipt id goes in PurchaseToken and the user in UserId. The store
 * account belongs to the device, so the device id names the store user.
 */
using CyleRia.Core.Helpers;
using CyleRia.FireTV.Models;
using Store = Plugin.InAppBilling.Abstractions;

namespace CyleRia.FireTV.Services
{
    public class InAppBillingAmazonImpl : InAppBillingStoreAdapter
    {
        protected override PurchaseResult ToResult(Store.InAppBillingPurchase purchase)
        {
            var result = base.ToResult(purchase);
            result.UserId = DeviceInfoHelper.DeviceId;
            result.PurchaseToken = purchase.Id;
            return result;
        }
    }
}
