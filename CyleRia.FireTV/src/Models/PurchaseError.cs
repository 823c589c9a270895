/*
 * Why a store purchase failed, carried by InAppBillingPurchaseException; UserCancelled is the
 * one the join screen treats as no error.
 */
namespace CyleRia.FireTV.Models
{
    public enum PurchaseError
    {
        GeneralError,
        BillingUnavailable,
        ServiceUnavailable,
        UserCancelled,
        ItemUnavailable,
        PaymentInvalid,
        AlreadyOwned,
    }
}
