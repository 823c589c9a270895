/*
 * Turns an AccessMode into the trial status line of a TextView and hides the view when there is
 * nothing to say. Each trial state gets its own sentence, built from the days remaining and the
 * registration trial length.
 */
using Android.Graphics;
using Android.Views;
using Android.Widget;
using MvvmCross.Platforms.Android.Binding.Target;
using CyleRia.Core.Models.Enums;
using CyleRia.FireTV.Models;

namespace CyleRia.FireTV.TargetBindings
{
    public class AccessModeTargetBinding : MvxAndroidTargetBinding<TextView, AccessMode>
    {
        public const string BindingPropertyName = "AccessMode";

        public AccessModeTargetBinding(TextView target) : base(target)
        {
        }

        protected override void SetValueImpl(TextView target, AccessMode value)
        {
            // Without TrialDays the extension length cannot be shown, so the view is hidden even
            // for trial states.
            if (value == null || value.TrialDays == null)
            {
                target.Visibility = ViewStates.Gone;
                return;
            }

            // Subscribers and unknown states see no message.
            if (value.AccessState == AccessStateEnum.Subscription ||
                value.AccessState == AccessStateEnum.Unknown)
            {
                target.Text = string.Empty;
                target.Visibility = ViewStates.Gone;
                return;
            }

            // Example: DeviceRegisteredTrial with 3 days remaining and 14 registration days reads
            // "You have 3 days remaining on your trial. Select Activate Now to extend by an
            // additional 14 days."
            if (value.AccessState == AccessStateEnum.DeviceRegisteredTrial)
            {
                target.Text = $"You have {value.DaysRemaining} days remaining on your trial. Select Activate Now to extend " +
                                $"by an additional {value.TrialDays.RegistrationTrialDays} days.";
            }
            else if (value.AccessState == AccessStateEnum.DeviceRegisteredTrialExpired)
            {
                target.Text = "Your initial trial has expired. Select Activate Now to extend by an additional " +
                                $"{value.TrialDays.RegistrationTrialDays} days.";
            }
            else if (value.AccessState == AccessStateEnum.UserRegisteredTrial)
            {
                target.Text = $"You have {value.DaysRemaining} days remaining on your extended trial." +
                                $"Purchase a subscription for full access.";
            }
            else if (value.AccessState == AccessStateEnum.UserRegisteredTrialExpired)
            {
                target.Text = "Your trial has expired. Purchase a subscription for full access:  " +
                                $"Go to www.classes-portal.example, login, and select Join Now.";
            }

            // Any state not handled above reaches this line with the previous text unchanged and
            // the view shown.
            target.Visibility = ViewStates.Visible;
        }
    }
}
