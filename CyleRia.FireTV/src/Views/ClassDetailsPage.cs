/*
 * Activity that shows a class's details, inflating its layout and giving the horizontal classes
 * list a left-to-right OnlyFullyVisibleItemsLayoutManager.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Content;

using MvvmCross.Platforms.Android.Views;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Presenters.Attributes;

using CyleRia.FireTV.ViewModels;
using CyleRia.FireTV.Views.Common;
using AndroidX.RecyclerView.Widget;
using AndroidX.Leanback.Widget;
using CyleRia.FireTV.Helpers;

namespace CyleRia.FireTV.Views
{
	[MvxActivityPresentation]
	[Activity(Label = "ClassDetailsPage")]
	public class ClassDetailsPage : ActivityBase<ClassDetailsPageViewModel>
	{
		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			SetContentView(Resource.Layout.class_details_page);

			var horizontalClassesList = FindViewById<MvxRecyclerView>(Resource.Id.horizontalClassesList);
			// Any layout behaviour beyond the horizontal, non-reversed orientation comes from
			// OnlyFullyVisibleItemsLayoutManager.
			var horizontalLayout = new OnlyFullyVisibleItemsLayoutManager(this)
			{
				Orientation = Android.Widget.LinearLayout.Horizontal,
				ReverseLayout = false
			};
			horizontalClassesList.SetLayoutManager(horizontalLayout);
		}
	}
}
