/*
 * Pluggable check of a purchase's signed data and signature, which can optionally be tied to a
 * product id and transaction id.
 */
namespace CyleRia.FireTV.Contracts
{
    using System.Threading.Tasks;
    using Android.Runtime;

    [Preserve(AllMembers = true)]
    public interface IInAppBillingVerifyPurchase
    {
        Task<bool> VerifyPurchase(string signedData, string signature, string productId = null, string transactionId = null);
    }
}
