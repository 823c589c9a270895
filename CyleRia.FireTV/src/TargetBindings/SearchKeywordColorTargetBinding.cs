/*
 * Restyles the search UserAwareEditText according to whether the bound keyword is blank. A blank
 * keyword gives a white bordered background with grey text and a grey search icon; any other
 * keyword gives the pairing-button background with black text and a black icon. In both cases the
 * icon is loaded again, tinted through a three-state color list, and set as the end compound
 * drawable.
 */
using System;

using Android.Content;
using Android.Views;
using Android.Graphics;

using MvvmCross.Platforms.Android.Binding.Target;

using CyleRia.FireTV.Controls;
using Android.App;
using Android.Graphics.Drawables;
using Android.Content.Res;

namespace CyleRia.FireTV.TargetBindings
{
	public class SearchKeywordColorTargetBinding : MvxAndroidTargetBinding<UserAwareEditText, string>
	{
		public const string BindingPropertyName = "SearchKeywordColor";

		#region Constructors

		public SearchKeywordColorTargetBinding(UserAwareEditText target)
			: base(target)
		{
		}

		#endregion

		protected override void SetValueImpl(UserAwareEditText target, string value)
		{
			// IsNullOrWhiteSpace already covers null and empty, so a keyword of spaces alone also
			// gets the blank styling.
			if (String.IsNullOrEmpty(value) || String.IsNullOrWhiteSpace(value))
			{
				target.SetBackgroundResource(Resource.Drawable.white_background_with_border);
				target.SetTextColor(new Color(AndroidX.Core.Content.ContextCompat.GetColor(Application.Context, Resource.Color.yoga_fire_tv_yoga_grey1)));
				// All three states map to the same color, so the icon's tint stays the same
				// whether it is pressed, focused or simply enabled.
				var states = new int[][] {
						new[] { Android.Resource.Attribute.StatePressed }, // pressed
						new[] { Android.Resource.Attribute.StateFocused }, // focused
						new[] { Android.Resource.Attribute.StateEnabled } // enabled
				};
				var color = new Android.Graphics.Color(AndroidX.Core.Content.ContextCompat.GetColor(Application.Context, Resource.Color.yoga_fire_tv_yoga_grey1));
				var colors = new int[] { color, color, color };
				var tintedColors = new Android.Content.Res.ColorStateList(states, colors);

				var xmlDrawable = AndroidX.Core.Content.ContextCompat.GetDrawable(Application.Context, Resource.Drawable.menu_serach_icon);
				xmlDrawable.SetTintList(tintedColors);

				// The relative end slot is the right side in left-to-right layouts; the other
				// three slots are cleared.
				target.SetCompoundDrawablesRelativeWithIntrinsicBounds(null, null, xmlDrawable, null);
			}
			else
			{
				target.SetBackgroundResource(Resource.Drawable.yoga_fire_tv_pairing_button);
				target.SetTextColor(Color.Black);
				var states = new int[][] {
						new[] { Android.Resource.Attribute.StatePressed }, // pressed
						new[] { Android.Resource.Attribute.StateFocused }, // focused
						new[] { Android.Resource.Attribute.StateEnabled } // enabled
				};
				var color = Color.Black;
				var colors = new int[] { color, color, color };
				var tintedColors = new Android.Content.Res.ColorStateList(states, colors);

				var xmlDrawable = AndroidX.Core.Content.ContextCompat.GetDrawable(Application.Context, Resource.Drawable.menu_serach_icon);
				xmlDrawable.SetTintList(tintedColors);

				target.SetCompoundDrawablesRelativeWithIntrinsicBounds(null, null, xmlDrawable, null);
			}
		}
	}
}
