/*
 * Styles a tab button from a bool selected flag. It swaps the background drawable and installs a
 * text colour state list keyed on the pressed, focused and enabled states.
 */
using Android.Content.Res;
using AndroidX.Core.Content;
using MvvmCross.Platforms.Android.Binding.Target;
using Graphics = Android.Graphics;
using Widget = Android.Widget;

namespace CyleRia.FireTV.TargetBindings
{
    public class CustomTabTargetBinding : MvxAndroidTargetBinding<Widget.Button, bool>
    {
        public const string BindingPropertyName = "CustomTab";

        public CustomTabTargetBinding(Widget.Button target) : base(target)
        {
        }

        protected override void SetValueImpl(Widget.Button target, bool value)
        {
            Target.SetBackgroundResource(value ? Resource.Drawable.tabBackground : Resource.Drawable.tabTrialNeutralBackground);

            ColorStateList myStateList = null;
            if (value)
            {
                // A ColorStateList uses the first state set the view matches, so the order
                // matters: pressed wins over focused, and focused wins over plain enabled.
                int[][] states =
                {
                    new int[]
                    {
                        Android.Resource.Attribute.StatePressed
                    },
                    new int[]
                    {
                        Android.Resource.Attribute.StateFocused
                    },
                    new int[]
                    {
                        Android.Resource.Attribute.StateEnabled
                    }
                };
                // When the tab is selected, all three states use colorText, so its text colour
                // does not change with focus or press.
                Graphics.Color pressedColor = new Graphics.Color(ContextCompat.GetColor(Android.App.Application.Context, Resource.Color.colorText));
                int[] colors =
                {
                    pressedColor,
                    pressedColor,
                    pressedColor
                };
                myStateList = new ColorStateList(states, colors);
            }
            else
            {
                int[][] states =
                {
                    new int[]
                    {
                        Android.Resource.Attribute.StatePressed
                    },
                    new int[]
                    {
                        Android.Resource.Attribute.StateFocused
                    },
                    new int[]
                    {
                        Android.Resource.Attribute.StateEnabled
                    }
                };
                // When the tab is not selected, pressed and focused text uses colorText while an
                // idle enabled tab uses colorNotSelectedText. Moving focus onto an unselected tab
                // therefore switches its text to the selected colour.
                int[] colors =
                {
                    new Graphics.Color(ContextCompat.GetColor(Android.App.Application.Context, Resource.Color.colorText)),
                    new Graphics.Color(ContextCompat.GetColor(Android.App.Application.Context, Resource.Color.colorText)),
                    new Graphics.Color(ContextCompat.GetColor(Android.App.Application.Context, Resource.Color.colorNotSelectedText))
                };
                myStateList = new ColorStateList(states, colors);
            }

            Target.SetTextColor(myStateList);
        }
    }
}
