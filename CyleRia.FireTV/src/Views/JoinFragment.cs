/*
 * Shows the join page in the menu host's navigation container without adding it to the back stack.
 * Its plans list is laid out as a vertical grid.
 */
using Android.OS;
using Android.Views;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.RecyclerView.Widget;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using CyleRia.FireTV.ViewModels;
using CyleRia.FireTV.Views.Common;

namespace CyleRia.FireTV.Views
{
    [MvxFragmentPresentation(ActivityHostViewModelType = typeof(MenuHostPageViewModel), FragmentContentId = Resource.Id.navigationContainerContent, AddToBackStack = false)]
    public class JoinFragment : FragmentBase<JoinFragmentViewModel>
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            var view = this.BindingInflate(Resource.Layout.joinPage, null);

            var recyclerView = view.FindViewById<MvxRecyclerView>(Resource.Id.plansListView);
            // Span count 2 with vertical orientation puts plans in two columns. For example, five
            // plans fill three rows, and the last row holds one plan.
            MvxGuardedGridLayoutManager layoutManager = new MvxGuardedGridLayoutManager(Activity, 2)
            {
                Orientation = LinearLayoutManager.Vertical
            };
            recyclerView.SetLayoutManager(layoutManager);

            return view;
        }
    }
}
