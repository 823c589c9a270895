/*
 * Current subscription as the server reports it, holding the app store's id, pay type and token
 * next to the server's own plan name, pay option, status text, cancel flag and next payment date.
 */
using System;

namespace CyleRia.Core.Models.Api
{
    public class SubscriptionInfoApiModel
    {
        public string StoreSubscriptionPayType { get; set; }
        public string StoreSubscriptionId { get; set; }
        public string StoreSubscriptionToken { get; set; }
        public string SubscriptionName { get; set; }
        public string SubscriptionPayType { get; set; }
        public string PayOptionName { get; set; }
        public string SubscriptionStatus { get; set; }
        public string SubscriptionStatusMessage { get; set; }
        public bool ToBeCancelled { get; set; }
        public DateTime NextSubcriptionPaymentDueDate { get; set; }
        public int SystemSubscriptionId { get; set; }
        /// <summary>
        /// Decimal keeps the money amount exact.
        /// </summary>
        public decimal InitialCost { get; set; }
    }
}
