using System.Linq;
using Plugin.InAppBilling;

namespace CyleRia.Tests.Jobs
{
    // Entry point of the test assembly: `dotnet CyleRia.Tests.dll --paid-store ARGS` runs the device program (in its own
    // process) with the billing stand-in answering paid, which only test code may set. Without the switch it does nothing.
    public static class PaidStoreDevice
    {
        public const string Switch = "--paid-store";

        public static int Main(string[] args)
        {
            if (args.FirstOrDefault() != Switch) return 0;
            InAppBillingImplementation.TestPaysPurchases = true;
            return CyleRia.Stubs.Device.Program.Main(args.Skip(1).ToArray());
        }
    }
}
