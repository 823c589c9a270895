/*
 * Builds the level filter screen inside MenuHostPageViewModel's content frame and adds it to the
 * back stack. Its bound categories list is laid out as a single vertical column.
 */
using Android.OS;
using Android.Views;
using CyleRia.FireTV.ViewModels;
using CyleRia.FireTV.ViewModels.AllClasses;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace CyleRia.FireTV.Views.AllClasses
{
    [MvxFragmentPresentation(typeof(MenuHostPageViewModel), Resource.Id.content_frame, true)]
    public class LevelFilterFragment : BaseFilterFragment<LevelFilterFragmentViewModel>
    {
        public LevelFilterFragment() { }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            // The view returned is the bound layout inflated here, not the one produced by the
            // base call.
            var view = this.BindingInflate(Resource.Layout.fragment_levels_filter, null);

            var categoriesList = view.FindViewById<MvxRecyclerView>(Resource.Id.list_categories);
            var layoutManager = new MvxGuardedLinearLayoutManager(Activity) { Orientation = Android.Widget.LinearLayout.Vertical };
            categoriesList.SetLayoutManager(layoutManager);

            return view;
        }
    }
}
