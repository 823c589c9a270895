/*
 * Renders the activation screen in the menu host's content frame. The device-type placeholder in
 * its header and description strings is replaced with the value from IOContainer.TypeOfDevice.
 */
using System;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using CyleRia.FireTV.ViewModels;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.ViewModels;
using CyleRia.FireTV.Helpers.Adapters;
using MvvmCross.DroidX.RecyclerView.ItemTemplates;
using CyleRia.Core.BusinessLogic.Services;

namespace CyleRia.FireTV.Views
{
    [MvxFragmentPresentation(typeof(MenuHostPageViewModel), Resource.Id.content_frame, false)]
    public class ActivateFragment : Common.FragmentBase<ActivatePageViewModel>
    {

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            // Inflated with a null root; the fragment host attaches the returned view to
            // content_frame.
            var view = this.BindingInflate(Resource.Layout.fragment_activate, null);

            #region Localization of text

            // Read once and used for both strings, so both texts name the same device type.
            var deviceType = IOContainer.TypeOfDevice.ToString();

            TextView activateHeader = view.FindViewById<TextView>(Resource.Id.textViewActive);
            var stringActHeader = Application.Context.GetString(Resource.String.ActivationPageText);
            // Replace swaps every occurrence of the placeholder; localized text without it is
            // shown unchanged.
            stringActHeader = stringActHeader.Replace("{%DEVICE_TYPE%}", deviceType);
            activateHeader.Text = stringActHeader;

            TextView descriptionActText = view.FindViewById<TextView>(Resource.Id.textViewDesc);
            var stringDescrAct = Application.Context.GetString(Resource.String.ActivationCodePageSecondaryText);
            stringDescrAct = stringDescrAct.Replace("{%DEVICE_TYPE%}", deviceType);
            descriptionActText.Text = stringDescrAct;

            #endregion

            return view;
        }
    }
}
