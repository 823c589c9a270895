/*
 * Switches a TextView's text color state list between a selected and a normal menu style, driven
 * by a bound boolean under the "MenuItemTextColor" binding name. The color list is loaded on the
 * calling thread, and only the SetTextColor call is handed to the main thread.
 */
using Android.Content;
using Android.Views;
using Android.Graphics;

using MvvmCross.Platforms.Android.Binding.Target;
using CyleRia.FireTV.Controls;
using Android.Widget;
using Android.App;
using Xamarin.Essentials;

namespace CyleRia.FireTV.TargetBindings
{
    public class MenuItemTextColorTargetBinding : MvxAndroidTargetBinding<TextView, bool>
    {
        public const string BindingPropertyName = "MenuItemTextColor";

        #region Constructors

        public MenuItemTextColorTargetBinding(TextView target)
            : base(target)
        {
        }

        #endregion

        protected override void SetValueImpl(TextView target, bool value)
        {
            if (value)
            {
                // Both branches differ only in the resource they load, so a change in how the
                // color is applied must be made in both.
                var colors = AndroidX.Core.Content.ContextCompat.GetColorStateList(Application.Context, Resource.Drawable.yoga_fire_tv_selected_menu_text);
                // Xamarin.Essentials runs this on the UI thread, so the new color may appear only
                // after SetValueImpl has returned.
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    target.SetTextColor(colors);
                });
            }
            else
            {
                var colors = AndroidX.Core.Content.ContextCompat.GetColorStateList(Application.Context, Resource.Drawable.yoga_fire_tv_menu_text);
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    target.SetTextColor(colors);
                });
            }
        }
    }
}
