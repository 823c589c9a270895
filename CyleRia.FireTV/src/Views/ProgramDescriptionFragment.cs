/*
 * Shows a program description in the details page's content area and holds D-pad focus while
 * visible. OnResume takes focus and blocks the classes list container's descendants. OnPause
 * unblocks them and moves focus back to that container.
 */
using Android.OS;
using Android.Views;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.RecyclerView.Widget;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using CyleRia.FireTV.Helpers;
using CyleRia.FireTV.ViewModels;
using CyleRia.FireTV.Views.Common;

namespace CyleRia.FireTV.Views
{
    /// <summary>
    /// Placed in programDetailsContent of the program details activity and added to the back stack,
    /// with popBackStackImmediateFlag set to Inclusive.
    /// </summary>
    [MvxFragmentPresentation(typeof(ProgramDetailsPageViewModel),
    Resource.Id.programDetailsContent,
    true, popBackStackImmediateFlag: MvvmCross.Platforms.Android.Presenters.Attributes.MvxPopBackStack.Inclusive)]
    public class ProgramDescriptionFragment : MvvmCross.Platforms.Android.Views.Fragments.MvxFragment<ProgramDescriptionFragmentViewModel>
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            var view = this.BindingInflate(Resource.Layout.programDescriptionFragment, null);
            return view;
        }

        public override void OnResume()
        {
            base.OnResume();
            View.RequestFocus();

            // The container is found under the grandparent of this fragment's view, so the host
            // layout must place classesListContainer there.
            ConstraintLayout classesListContainer = ((View.Parent as View).Parent as ViewGroup).FindViewById<ConstraintLayout>(Resource.Id.classesListContainer);
            classesListContainer.DescendantFocusability = DescendantFocusability.BlockDescendants;

        }

        public override void OnPause()
        {
            base.OnPause();

            ConstraintLayout classesListContainer = ((View.Parent as View).Parent as ViewGroup).FindViewById<ConstraintLayout>(Resource.Id.classesListContainer);
            // Descendants are allowed again before focus is requested, so the container can pass
            // focus on to one of its children.
            classesListContainer.DescendantFocusability = DescendantFocusability.AfterDescendants;
            classesListContainer.RequestFocus();

        }
    }
}
