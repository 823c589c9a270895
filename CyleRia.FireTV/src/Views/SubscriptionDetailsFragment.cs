/*
 * Shows subscription details in the menu host's navigation container by inflating a bound layout,
 * with the loading cover from FragmentBase.
 */
using Android.OS;
using Android.Views;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using CyleRia.FireTV.ViewModels;
using CyleRia.FireTV.Views.Common;

namespace CyleRia.FireTV.Views
{
    /// <summary>
    /// Unlike the favorites and join fragments, this one is added to the back stack, so Back
    /// returns to the previous content.
    /// </summary>
    [MvxFragmentPresentation(ActivityHostViewModelType = typeof(MenuHostPageViewModel), FragmentContentId = Resource.Id.navigationContainerContent, AddToBackStack = true)]
    public class SubscriptionDetailsFragment : FragmentBase<SubscriptionDetailsFragmentViewModel>
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            var view = this.BindingInflate(Resource.Layout.subscriptionDetailsPage, null);

            return view;
        }
    }
}
