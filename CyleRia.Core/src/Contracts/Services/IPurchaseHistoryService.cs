/*
 * Returns past in-app purchases as a list of records from the billing plugin.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Plugin.InAppBilling.Abstractions;

namespace CyleRia.Core.Contracts.Services
{
    public interface IPurchaseHistoryService
    {
        Task<List<InAppBillingPurchase>> GetPurchasesHistoryAsync();
    }
}
