/*
 * Swaps a ConstraintLayout's background between a selected rounded drawable and a plain rounded
 * padded drawable, driven by a bound boolean under the "FocusGroupBackground" binding name.
 */
using Android.Content;
using Android.Views;
using Android.Graphics;

using MvvmCross.Platforms.Android.Binding.Target;
using CyleRia.FireTV.Controls;
using AndroidX.ConstraintLayout.Widget;
using CyleRia.FireTV.Helpers;

namespace CyleRia.FireTV.TargetBindings
{
	public class FocusGroupBackgroundTargetBinding : MvxAndroidTargetBinding<ConstraintLayout, bool>
	{
		public const string BindingPropertyName = "FocusGroupBackground";

		#region Constructors

		public FocusGroupBackgroundTargetBinding(ConstraintLayout target)
			: base(target)
		{
		}

		#endregion

		/// <summary>
		/// True picks the selected drawable and false the default one; each call replaces whatever
		/// background was set before.
		/// </summary>
		protected override void SetValueImpl(ConstraintLayout target, bool value)
		{
			if(value)
			{
				target.SetBackgroundResource(Resource.Drawable.yoga_fire_tv_without_shadow_selected_rounded_two_corners);
			}
			else
			{
				target.SetBackgroundResource(Resource.Drawable.rounded_corners_background_with_padding);
			}
		}
	}
}
