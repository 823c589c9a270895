/*
 * Shows a confirmation overlay in the menu host's page layout, on the back stack so Back closes
 * it. On resume it takes focus and stops content_frame's children from receiving focus, so remote
 * navigation stays in the overlay. On pause it restores BeforeDescendants and hands focus back to
 * content_frame.
 */
using Android.App;
using Android.OS;
using Android.Views;
using AndroidX.ConstraintLayout.Widget;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views.Fragments;
using CyleRia.FireTV.ViewModels;

namespace CyleRia.FireTV.Views
{
    [MvxFragmentPresentation(typeof(MenuHostPageViewModel), Resource.Id.page_layout, true)]
    public class ConfirmActionFragment : MvxFragment<ConfirmActionFragmentViewModel>
    {
        public ConfirmActionFragment()
        {
            
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            var view = this.BindingInflate(Resource.Layout.fragmentConfirm, null);
            return view;
        }

        public override void OnResume()
        {
            base.OnResume();

            View.RequestFocus();
            var page_layout = this.View.Parent.Parent as ViewGroup;
            ConstraintLayout content = page_layout.FindViewById<ConstraintLayout>(Resource.Id.content_frame);
            // Blocking is undone only in OnPause; both methods reach content_frame by the same
            // two-parent walk, so the view must stay at that depth.
            content.DescendantFocusability = DescendantFocusability.BlockDescendants;

        }

        public override void OnPause()
        {
            base.OnPause();
            var page_layout = this.View.Parent.Parent as ViewGroup;
            ConstraintLayout content = page_layout.FindViewById<ConstraintLayout>(Resource.Id.content_frame);
            content.DescendantFocusability = DescendantFocusability.BeforeDescendants;
            content.RequestFocus();
        }
    }
}
