/*
 * Activity that shows the activation code page and, after setting its layout, puts the device type
 * from IOContainer into the secondary text in place of its placeholder.
 */
using System;
using Android.App;
using Android.OS;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using CyleRia.FireTV.ViewModels;
using Android.Widget;
using CyleRia.Core.BusinessLogic.Services;

namespace CyleRia.FireTV.Views
{
    [MvxActivityPresentation]
    [Activity(Label = "ActivationCodePage")]
    public class ActivationCodePage : Common.ActivityBase<ActivationCodePageViewModel>
    {
        public ActivationCodePage()
        {
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // The layout must be set before FindViewById, which otherwise finds no text view to
            // fill.
            SetContentView(Resource.Layout.page_activationCode);

            #region Localization of text

            var deviceType = IOContainer.TypeOfDevice.ToString();
            TextView aboutHeader = FindViewById<TextView>(Resource.Id.textViewDescr);
            var stringAbout = Application.Context.GetString(Resource.String.ActivationCodePageSecondaryText);
            stringAbout = stringAbout.Replace("{%DEVICE_TYPE%}", deviceType);
            aboutHeader.Text = stringAbout;

            #endregion

        }
    }
}
