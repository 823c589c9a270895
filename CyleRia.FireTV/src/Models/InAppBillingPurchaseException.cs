/*
 * Carries a PurchaseError code with a purchase failure. Two constructors use a fixed generic
 * message, one of them also wrapping the exception that caused it, and the third takes a custom
 * message.
 */
using System;

namespace CyleRia.FireTV.Models
{
    public class InAppBillingPurchaseException : Exception
    {
        public PurchaseError PurchaseError { get; }

        public InAppBillingPurchaseException(PurchaseError error, Exception ex) : base(
            "Unable to process purchase.", ex)
        {
            PurchaseError = error;
        }

        public InAppBillingPurchaseException(PurchaseError error)
            : base("Unable to process purchase.")
        {
            PurchaseError = error;
        }

        public InAppBillingPurchaseException(PurchaseError error, string message):base(message)
        {
            PurchaseError = error;
        }
    }
}
