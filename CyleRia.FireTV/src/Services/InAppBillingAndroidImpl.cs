/*
 * Google Play store adapter (Android TV): the purchase token is what the backend receives.
 */
namespace CyleRia.FireTV.Services
{
    public class InAppBillingAndroidImpl : InAppBillingStoreAdapter
    {
    }
}
