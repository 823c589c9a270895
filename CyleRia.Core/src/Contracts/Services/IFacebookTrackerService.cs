/*
 * Reports named events, and purchase amounts with their currency, to an analytics tracker.
 */
namespace CyleRia.Core.Contracts.Services
{
    public interface IFacebookTrackerService
    {
        void TrackEvent(string eventName);
        void LogPurchase(double purchaseAmount, string currency);
    }
}
