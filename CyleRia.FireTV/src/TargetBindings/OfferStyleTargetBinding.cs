/*
 * Styles an offer card from a SubscriptionOffer. It sets the tag label background from the display
 * tag text, builds a spannable price line with an optional billing-period label, and picks an icon
 * from the store subscription id. With an introductory price, the regular price is shown struck
 * through in red and the introductory price follows it in black. Without one, only the whole part
 * of the regular price is shown. A null offer or an empty store id leaves every view as it was.
 */
using System;
using System.Collections.Generic;

using Android.Content;
using Android.Views;
using Android.Graphics;
using Android.Views.InputMethods;
using Android.Text;
using Android.Text.Style;
using Java.Lang;

using MvvmCross.Platforms.Android.Binding.Target;

using CyleRia.FireTV.Helpers;
using CyleRia.Core.Models.Api;
using AndroidX.ConstraintLayout.Widget;
using Android.Widget;
using Android.App;
using Android.Graphics.Drawables;

namespace CyleRia.FireTV.TargetBindings
{
	public class OfferStyleTargetBinding : MvxAndroidTargetBinding<ConstraintLayout, SubscriptionOffer>
	{
		public const string BindingPropertyName = "OfferStyle";

		#region Constructors

		public OfferStyleTargetBinding(ConstraintLayout target)
			: base(target)
		{
		}

		#endregion

		protected override void SetValueImpl(ConstraintLayout target, SubscriptionOffer value)
		{
			// The early return leaves the tag, price and icon exactly as an earlier binding set
			// them.
			if (value is null || string.IsNullOrEmpty(value.StoreSubscriptionId))
			{
				return;
			}

			var tagText = target.FindViewById<TextView>(Resource.Id.offerLabelText);
			// Empty tag text counts as the good-value style; every other value, OnSale included,
			// gets the on-sale background.
			if (value.DisplayTagText == FireTVConstants.GoodValue || string.IsNullOrEmpty(value.DisplayTagText))
			{
				tagText.SetBackgroundResource(Resource.Drawable.yoga_fire_tv_good_value_background);
			}
			else if (value.DisplayTagText == FireTVConstants.OnSale)
			{
				tagText.SetBackgroundResource(Resource.Drawable.yoga_fire_tv_on_sale_background);
			}
			else
			{
				tagText.SetBackgroundResource(Resource.Drawable.yoga_fire_tv_on_sale_background);
			}

			var priceText = target.FindViewById<TextView>(Resource.Id.offerPriceTV);
			var description = new SpannableStringBuilder();
			var dollarSymbolColor = new Android.Graphics.Color(AndroidX.Core.Content.ContextCompat.GetColor(Application.Context, Resource.Color.yoga_fire_tv_yoga_grey1));
			SpannableString mainString = null;
			// The period comes from a case-insensitive substring test on the id, and "yearly" is
			// tested first, so an id containing both words is labelled yearly. An id containing
			// neither leaves mainString null, and no label is added.
			if (value.StoreSubscriptionId.ToLower().Contains("yearly"))
			{
				string label = "YEARLY (USD)";
				mainString = new SpannableString(label);
				mainString.SetSpan(new ForegroundColorSpan(Android.Graphics.Color.Black), 0, label.Length, SpanTypes.ExclusiveExclusive);
				// The true argument makes the size 12 dp rather than pixels.
				mainString.SetSpan(new AbsoluteSizeSpan(12, true), 0, label.Length, SpanTypes.ExclusiveExclusive);
			}
			else if (value.StoreSubscriptionId.ToLower().Contains("monthly"))
			{
				string label = "MONTHLY (USD)";
				mainString = new SpannableString(label);
				mainString.SetSpan(new ForegroundColorSpan(Android.Graphics.Color.Black), 0, label.Length, SpanTypes.ExclusiveExclusive);
				mainString.SetSpan(new AbsoluteSizeSpan(12, true), 0, label.Length, SpanTypes.ExclusiveExclusive);
			}
			// The introductory layout is used only when the flag is set and the nullable price has
			// a value.
			if (value.UsesIntroductory 
				&& !(value.IntroductoryPrice is null) 
				&& value.IntroductoryPrice.HasValue)
			{
				var introductoryPrice = value.IntroductoryPrice.GetValueOrDefault();
				var dollarSymbol = new SpannableString("$");
				dollarSymbol.SetSpan(new ForegroundColorSpan(dollarSymbolColor), 0, 1, SpanTypes.ExclusiveExclusive);
				dollarSymbol.SetSpan(new AbsoluteSizeSpan(12, true), 0, 1, SpanTypes.ExclusiveExclusive);

				// The price is split into its whole and cents parts: 4.99 gives "4" at 22 dp and
				// "99" as a 10 dp superscript.
				var introductoryPriceTruncated = System.Math.Truncate(introductoryPrice).ToString();
				var primaryString = new SpannableString(introductoryPriceTruncated);
				primaryString.SetSpan(new ForegroundColorSpan(Android.Graphics.Color.Black), 0, introductoryPriceTruncated.Length, SpanTypes.ExclusiveExclusive);
				primaryString.SetSpan(new AbsoluteSizeSpan(22, true), 0, introductoryPriceTruncated.Length, SpanTypes.ExclusiveExclusive);

				var introductoryPriceDecimal = new SpannableString(GetFractionalString(introductoryPrice));
				// The span covers indices 0 to 2, which depends on GetFractionalString returning
				// exactly two characters.
				introductoryPriceDecimal.SetSpan(new SuperscriptSpan(), 0, 2, SpanTypes.ExclusiveExclusive);
				introductoryPriceDecimal.SetSpan(new ForegroundColorSpan(Android.Graphics.Color.Black), 0, 2, SpanTypes.ExclusiveExclusive);
				introductoryPriceDecimal.SetSpan(new AbsoluteSizeSpan(10, true), 0, 2, SpanTypes.ExclusiveExclusive);

				var priceTruncated = System.Math.Truncate(value.Price).ToString();
				var secondaryString = new SpannableString(priceTruncated);
				secondaryString.SetSpan(new StrikethroughSpan(), 0, priceTruncated.Length, SpanTypes.ExclusiveExclusive);
				secondaryString.SetSpan(new ForegroundColorSpan(Android.Graphics.Color.Red), 0, priceTruncated.Length, SpanTypes.ExclusiveExclusive);
				secondaryString.SetSpan(new AbsoluteSizeSpan(22, true), 0, priceTruncated.Length, SpanTypes.ExclusiveExclusive);

				var priceDecimal = new SpannableString(GetFractionalString(value.Price));
				priceDecimal.SetSpan(new SuperscriptSpan(), 0, 2, SpanTypes.ExclusiveExclusive);
				priceDecimal.SetSpan(new ForegroundColorSpan(Android.Graphics.Color.Red), 0, 2, SpanTypes.ExclusiveExclusive);
				priceDecimal.SetSpan(new AbsoluteSizeSpan(10, true), 0, 2, SpanTypes.ExclusiveExclusive);
				priceDecimal.SetSpan(new StrikethroughSpan(), 0, 2, SpanTypes.ExclusiveExclusive);

				// The order is $, the struck regular price with its cents, two spaces, then $ and
				// the introductory price with its cents; the same dollarSymbol is appended twice.
				description.Append(dollarSymbol);
				description.Append(secondaryString);
				description.Append(priceDecimal);

				description.Append("  ");

				description.Append(dollarSymbol);
				description.Append(primaryString);
				description.Append(introductoryPriceDecimal);
			}
			else
			{
				// This branch shows no cents, so 9.99 renders as "$9".
				var dollarSymbol = new SpannableString("$");
				dollarSymbol.SetSpan(new ForegroundColorSpan(dollarSymbolColor), 0, 1, SpanTypes.ExclusiveExclusive);
				dollarSymbol.SetSpan(new AbsoluteSizeSpan(12, true), 0, 1, SpanTypes.ExclusiveExclusive);

				var priceTruncated = System.Math.Truncate(value.Price).ToString();
				var mainPriceString = new SpannableString(priceTruncated);
				mainPriceString.SetSpan(new ForegroundColorSpan(Android.Graphics.Color.Black), 0, priceTruncated.Length, SpanTypes.ExclusiveExclusive);
				mainPriceString.SetSpan(new AbsoluteSizeSpan(22, true), 0, priceTruncated.Length, SpanTypes.ExclusiveExclusive);

				description.Append(dollarSymbol);
				description.Append(mainPriceString);
			}
			// The two spaces are appended even when no period label follows.
			description.Append("  ");
			if (mainString != null)
				description.Append(mainString);

			priceText.SetText(description, TextView.BufferType.Spannable);

			var imageElement = target.FindViewById<ImageView>(Resource.Id.offerIndicatorIcon);
			// The icon uses the same yearly-first test; an id containing neither word keeps the
			// icon that was already set.
			if (value.StoreSubscriptionId.ToLower().Contains("yearly"))
			{
				var drawable = AndroidX.Core.Content.ContextCompat.GetDrawable(Application.Context, Resource.Drawable.yoga_fire_tv_annual_offer_icon);
				imageElement.SetImageDrawable(drawable);
			}
			else if (value.StoreSubscriptionId.ToLower().Contains("monthly"))
			{
				var drawable = AndroidX.Core.Content.ContextCompat.GetDrawable(Application.Context, Resource.Drawable.yoga_fire_tv_monthly_offer_icon);
				imageElement.SetImageDrawable(drawable);
			}
		}

		/// <summary>
		/// Returns the value's cents as two digits, for example 12.5 → 0.5 → "0.5" → "50", and 12 →
		/// "0", which has no second part, → "00". Rounding to two places caps the digits at two,
		/// PadRight fills a single digit, and splitting on both ',' and '.' handles either decimal
		/// separator of the current culture.
		/// </summary>
		private string GetFractionalString(decimal value)
		{
			var fractionalPart = System.Math.Round(value - System.Math.Truncate(value), 2);
			var parts = fractionalPart.ToString().Split(new string[] { ",", "." }, StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length > 1)
			{
				return parts[1].PadRight(2, '0');
			}
			return "00";
		}
	}
}
