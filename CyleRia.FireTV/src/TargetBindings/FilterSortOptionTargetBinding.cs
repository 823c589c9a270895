/*
 * Shows on a button whether its sort option is active. An active option gets the on drawable and
 * black text; anything else gets the off drawable and the not-selected text colour.
 */
using Android.Graphics;
using AndroidX.Core.Content;
using MvvmCross.Platforms.Android.Binding.Target;
using CyleRia.Core.Models.Views;

namespace CyleRia.FireTV.TargetBindings
{
    public class FilterSortOptionTargetBinding : MvxAndroidTargetBinding<Android.Widget.Button, SortOptionModel>
    {
        public const string BindingPropertyName = "FilterSortOption";

        public FilterSortOptionTargetBinding(Android.Widget.Button target) : base(target) { }

        protected override void SetValueImpl(Android.Widget.Button target, SortOptionModel value)
        {
            // A null option is styled the same as an inactive one.
            if (value != null && value.IsActive)
            {
                target.SetBackgroundResource(Resource.Drawable.filterSortOn);
                target.SetTextColor(Color.Black);
            }
            else
            {
                target.SetBackgroundResource(Resource.Drawable.filterSortOff);
                target.SetTextColor(new Color(ContextCompat.GetColor(Android.App.Application.Context, Resource.Color.colorNotSelectedText)));
            }
        }
    }
}
