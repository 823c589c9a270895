/*
 * A store purchase as the app sees it. PurchaseToken is what the backend receives (on Amazon the
 * receipt id, with the store's UserId beside it). Two results are equal when their id, product and
 * token are equal.
 */
using System;

namespace CyleRia.FireTV.Models
{
    public class PurchaseResult
    {
        public string Id { get; set; }
        public string ProductId { get; set; }
        public DateTime TransactionDateUtc { get; set; }
        public string PurchaseToken { get; set; }
        public string UserId { get; set; }
        public string Payload { get; set; }
        public bool AutoRenewing { get; set; }
        public PurchaseState PurchaseState { get; set; }
        public ConsumptionState ConsumptionState { get; set; }

        public override bool Equals(object obj) => obj is PurchaseResult other && Id == other.Id && ProductId == other.ProductId && PurchaseToken == other.PurchaseToken;

        public override int GetHashCode() => HashCode.Combine(Id, ProductId, PurchaseToken);
    }
}
