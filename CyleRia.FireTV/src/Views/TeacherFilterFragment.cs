/*
 * Filter screen for teachers, presented in the menu host's teacher container and added to the back
 * stack. OnCreateView inflates the bound layout and lays the teacher options out as a vertical
 * five-column FocusGridLayoutManager grid. It adds a 10-unit divider and attaches a
 * TeacherOptionItemRecyclerAdapter bound to this fragment's binding context.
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
    [MvxFragmentPresentation(typeof(MenuHostPageViewModel), Resource.Id.filterTeacherEePageContainer, AddToBackStack = true)]
    public class TeacherFilterFragment : BaseFilterFragment<TeacherFilterFragmentViewModel>
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            var view = this.BindingInflate(Resource.Layout.filter_teacher_option_screen, null);

            var teacherRecyclerView = view.FindViewById<MvxRecyclerView>(Resource.Id.filterTeacherRecyclerView);
            // A span count of 5 with vertical orientation puts five teachers in each row, and
            // further rows scroll downward.
            var filterGridViewManager = new FocusGridLayoutManager(Activity, 5)
            {
                Orientation = Android.Widget.GridLayout.Vertical,
                ReverseLayout = false
            };
            teacherRecyclerView.SetLayoutManager(filterGridViewManager);
            var divider = new GridDividerItemDecoration(Activity, Android.Widget.GridLayout.Horizontal, 10);
            teacherRecyclerView.AddItemDecoration(divider);
            // The adapter receives only the binding context.
            teacherRecyclerView.Adapter = new TeacherOptionItemRecyclerAdapter((IMvxAndroidBindingContext)BindingContext);

            return view;
        }
    }
}
