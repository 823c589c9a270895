/*
 * Base for filter fragments that hold remote-control focus while shown. OnResume takes focus and
 * stops the classes list container from passing focus to its children, and OnPause undoes both
 * steps.
 */
using Android.Views;
using AndroidX.ConstraintLayout.Widget;
using MvvmCross.Platforms.Android.Views.Fragments;
using MvvmCross.ViewModels;

namespace CyleRia.FireTV.Views.AllClasses
{
    public class BaseFilterFragment<T> : MvxFragment<T> where T : class, IMvxViewModel
    {
        public BaseFilterFragment()
        {
        }

        public override void OnResume()
        {
            base.OnResume();
            View.RequestFocus();

            // The container is looked up from the grandparent of this fragment's view, so the host
            // layout must hold classesListContainer inside that ViewGroup.
            ConstraintLayout classesListContainer = ((View.Parent as View).Parent as ViewGroup).FindViewById<ConstraintLayout>(Resource.Id.classesListContainer);
            classesListContainer.DescendantFocusability = DescendantFocusability.BlockDescendants;
        }

        public override void OnPause()
        {
            base.OnPause();

            ConstraintLayout classesListContainer = ((View.Parent as View).Parent as ViewGroup).FindViewById<ConstraintLayout>(Resource.Id.classesListContainer);
            classesListContainer.DescendantFocusability = DescendantFocusability.AfterDescendants;
            classesListContainer.RequestFocus();
        }
    }
}
