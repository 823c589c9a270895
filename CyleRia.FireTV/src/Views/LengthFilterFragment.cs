/*
 * Filter screen for class length, presented in the menu host's length container and added to the
 * back stack, so Back pops it. OnCreateView inflates the bound layout and gives its left and right
 * option lists each a horizontal guarded linear layout manager. Both lists share one 10-unit
 * horizontal divider decoration.
 */
using Android.OS;
using Android.Views;
using Android.Content;
using AndroidX.Leanback.App;
using AndroidX.Leanback.Widget;

using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using CyleRia.FireTV.Helpers;
using CyleRia.FireTV.ViewModels;
using CyleRia.FireTV.ViewModels.AllClasses;
using CyleRia.FireTV.Helpers.Adapters;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using CyleRia.FireTV.Views.AllClasses;

namespace CyleRia.FireTV.Views
{
	[MvxFragmentPresentation(typeof(MenuHostPageViewModel), Resource.Id.filterLengthEePageContainer, AddToBackStack = true)]
	public class LengthFilterFragment : BaseFilterFragment<LengthFilterFragmentViewModel>
	{
		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			// The base result is discarded; the returned view is the one inflated below.
			base.OnCreateView(inflater, container, savedInstanceState);

			var view = this.BindingInflate(Resource.Layout.filter_length_option_screen, null);

			var filterLengthOptionTypesRecyclerView = view.FindViewById<MvxRecyclerView>(Resource.Id.filterLengthOptionLeftTypesRecyclerView);
			var filterLengthOptionTypesRecyclerViewManager = new MvxGuardedLinearLayoutManager(Activity)
			{
				Orientation = Android.Widget.LinearLayout.Horizontal,
				ReverseLayout = false
			};
			filterLengthOptionTypesRecyclerView.SetLayoutManager(filterLengthOptionTypesRecyclerViewManager);
			// This single decoration instance is added to both lists, so any change to it affects
			// the spacing of both.
			var divider = new GridDividerItemDecoration(Activity, Android.Widget.LinearLayout.Horizontal, 10);
			filterLengthOptionTypesRecyclerView.AddItemDecoration(divider);

			var filterLengthOptionTypesTwoColumnRecyclerView = view.FindViewById<MvxRecyclerView>(Resource.Id.filterLengthOptionRightTypesRecyclerView);
			var filterLengthOptionTypesTwoColumnRecyclerViewManager = new MvxGuardedLinearLayoutManager(Activity)
			{
				Orientation = Android.Widget.LinearLayout.Horizontal,
				ReverseLayout = false
			};
			filterLengthOptionTypesTwoColumnRecyclerView.SetLayoutManager(filterLengthOptionTypesTwoColumnRecyclerViewManager);
			// Each list needs its own layout manager, but the decoration can be shared.
			filterLengthOptionTypesTwoColumnRecyclerView.AddItemDecoration(divider);
			return view;
		}
	}
}
