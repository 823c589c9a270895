/*
 * Builds the focus filter screen, shown in MenuHostPageViewModel's content frame and added to the
 * back stack. The categories list is a vertical grid whose span equals the number of categories,
 * so they sit side by side in one row. The grid is rebuilt whenever the view model raises a
 * Categories change. Tags use a plain vertical list.
 */
using Android.OS;
using Android.Views;
using CyleRia.FireTV.ViewModels.AllClasses;
using CyleRia.FireTV.Helpers;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Extensions;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using CyleRia.FireTV.ViewModels;
using System;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace CyleRia.FireTV.Views.AllClasses
{
    [MvxFragmentPresentation(typeof(MenuHostPageViewModel), Resource.Id.content_frame, true)]
    public class FocusFilterFragment : BaseFilterFragment<FocusFilterFragmentViewModel>
    {
        public FocusFilterFragment() { }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            var view = this.BindingInflate(Resource.Layout.fragment_focuses_filter, null);
            var categoriesList = view.FindViewById<MvxRecyclerView>(Resource.Id.focuses_list);
            // At creation the items may not be bound yet, so the count can be 0, and Math.Max
            // keeps the span at least 1. If 3 categories arrive later, the handler below sets a
            // span of 3.
            categoriesList.SetLayoutManager(new MvxGuardedGridLayoutManager(Activity, System.Math.Max(1, categoriesList?.ItemsSource?.Count() ?? 0)) { Orientation = Android.Widget.LinearLayout.Vertical });

            ViewModel.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName.Equals("Categories"))
                {
                    categoriesList.SetLayoutManager(new MvxGuardedGridLayoutManager(Activity, System.Math.Max(1, ViewModel?.Categories?.Count ?? 0)) { Orientation = Android.Widget.LinearLayout.Vertical });
                }
            };

            categoriesList.AddItemDecoration(new GridDividerItemDecoration(Context, Android.Widget.LinearLayout.Horizontal, (int)FireTVConstants.Density));

            var recTags = view.FindViewById<MvxRecyclerView>(Resource.Id.tags_list);
            recTags.SetLayoutManager(new MvxGuardedLinearLayoutManager(Activity) { Orientation = Android.Widget.LinearLayout.Vertical });

            return view;
        }
    }
}
