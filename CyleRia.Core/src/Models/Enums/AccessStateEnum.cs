/*
 * Access states: unknown, a device or user trial and its expiry, subscription, or no connection.
 */
namespace CyleRia.Core.Models.Enums
{
    public enum AccessStateEnum
    {
        Unknown,
        DeviceRegisteredTrial,
        DeviceRegisteredTrialExpired,
        UserRegisteredTrial,
        UserRegisteredTrialExpired,
        Subscription,
        NoConnection
    }
}
