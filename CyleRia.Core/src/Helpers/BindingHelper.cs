/*
 * Turns the current trial-access state into values that screens can bind to: the prompt text and
 * whether to show a registration offer. Both read AccessManager, which is resolved from the
 * container on first use and then cached in the field, so later reads reuse one instance.
 */
using Unity;
using CyleRia.Core.BusinessLogic.Services;
using CyleRia.Core.Contracts.Managers;
using CyleRia.Core.Models.Enums;

namespace CyleRia.Core.Helpers
{
    public static class BindingHelper
    {
        private static IAccessManager _accessManager;

        public static IAccessManager AccessManager
        {
            get
            {
                if (_accessManager is null)
                {
                    _accessManager = (IAccessManager)IOContainer.Container.Resolve(typeof(IAccessManager));
                }

                return _accessManager;
            }
        }

        public static string NoAccessMessage
        {
            get
            {
                // Any state other than the two expired trials gives an empty string, so a bound
                // label shows nothing.
                var result = "";
                switch (AccessManager.AccessState)
                {
                    case AccessStateEnum.DeviceRegisteredTrialExpired:
                        result = "Join Now or create a free account to access";
                        break;
                    case AccessStateEnum.UserRegisteredTrialExpired:
                        result = "Join Now to access";
                        break;
                }

                return result;
            }
        }

        public static bool ShowTrialRegistrationOffer
        {
            get
            {
                // True for exactly the same two states that produce a message above.
                var result = false;
                switch (AccessManager.AccessState)
                {
                    case AccessStateEnum.DeviceRegisteredTrialExpired:
                    case AccessStateEnum.UserRegisteredTrialExpired:
                        result = true;
                        break;
                }

                return result;
            }
        }
    }
}
