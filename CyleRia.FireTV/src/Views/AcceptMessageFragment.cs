/*
 * Shows an acceptance message as an overlay in the page layout of whichever of five host
 * activities is current, and adds it to the back stack so Back dismisses it. While the overlay is
 * resumed, it takes focus and stops content_frame below from passing focus to its children. On
 * pause it gives content_frame its focus back. The two lifecycle methods must stay paired, or the
 * content frame is left unable to take D-pad focus.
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
    [MvxFragmentPresentation(typeof(RegisterPageViewModel), Resource.Id.page_layout, true)]
    [MvxFragmentPresentation(typeof(LoginPageViewModel), Resource.Id.page_layout, true)]
    [MvxFragmentPresentation(typeof(ClassDetailsPageViewModel), Resource.Id.page_layout, true)]
    [MvxFragmentPresentation(typeof(ProgramDetailsPageViewModel), Resource.Id.page_layout, true)]
    [MvxFragmentPresentation(typeof(MenuHostPageViewModel), Resource.Id.page_layout, true)]
    public class AcceptMessageFragment : MvxFragment<AcceptMessageFragmentViewModel>
    {
        public AcceptMessageFragment()
        {
            
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            var view = this.BindingInflate(Resource.Layout.fragmentAccept, null);
            return view;
        }

        public override void OnResume()
        {
            base.OnResume();

            View.RequestFocus();
            // Assumes the fragment's view sits two levels below the page layout that also holds
            // content_frame; OnPause walks the same path.
            var page_layout = this.View.Parent.Parent as ViewGroup;
            ConstraintLayout content = page_layout.FindViewById<ConstraintLayout>(Resource.Id.content_frame);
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
