/*
 * Shows the intensity filter as a vertical list inside the menu host page and inherits the focus
 * capture of the filter base. The layout is inflated with bindings, and the list is given a
 * vertical linear layout manager.
 */
using Android.OS;
using Android.Views;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.RecyclerView.Widget;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using CyleRia.FireTV.ViewModels;
using CyleRia.FireTV.ViewModels.AllClasses;
using CyleRia.FireTV.Views.Common;

namespace CyleRia.FireTV.Views.AllClasses
{
    /// <summary>
    /// Placed in intensitiesFilterContent of the menu host activity and added to the back stack.
    /// Popping it with Back runs the base OnPause, which hands focus back to the classes list.
    /// </summary>
    [MvxFragmentPresentation(ActivityHostViewModelType = typeof(MenuHostPageViewModel), FragmentContentId = Resource.Id.intensitiesFilterContent, AddToBackStack = true)]
    public class IntensitiesFilterFragment : BaseFilterFragment<IntensitiesFilterFragmentViewModel>
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            var view = this.BindingInflate(Resource.Layout.intensitiesFilterPage, null);
            var recyclerView = view.FindViewById<MvxRecyclerView>(Resource.Id.intensityList);
                // Without a layout manager the MvxRecyclerView lays out no rows. The guarded
                // manager is set after the view is found in the inflated layout.
                MvxGuardedLinearLayoutManager layoutManager = new MvxGuardedLinearLayoutManager(this.Activity)
                {
                    Orientation = LinearLayoutManager.Vertical
                };
                recyclerView.SetLayoutManager(layoutManager);
            return view;
        }
    }
}
