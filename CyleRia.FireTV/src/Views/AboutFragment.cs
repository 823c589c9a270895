/*
 * Builds the About screen inside the menu host's content frame and fills two text views with
 * localized strings whose placeholders are replaced at runtime. The header gets the device type
 * from IOContainer, and the grid text gets the app's version code read from the package manager.
 * BindingInflate sets up the view model's bindings first, and then the code overwrites both texts
 * directly.
 */
using System;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using CyleRia.FireTV.ViewModels;
using AndroidX.Core.Content.PM;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using CyleRia.Core.BusinessLogic.Services;

namespace CyleRia.FireTV.Views
{
    [MvxFragmentPresentation(typeof(MenuHostPageViewModel), Resource.Id.content_frame, false)]
    public class AboutFragment : Common.FragmentBase<AboutFragmentViewModel>
    {
        public AboutFragment()
        {
            
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            // Inflated with a null root, so the fragment host attaches the returned view to the
            // content frame.
            var view = this.BindingInflate(Resource.Layout.fragmentAbout, null);

            #region Localization of text

            var deviceType = IOContainer.TypeOfDevice.ToString();

            TextView headerView = view.FindViewById<TextView>(Resource.Id.textViewHeaderAbout);
            var stringHeader = Application.Context.GetString(Resource.String.AboutHeader);
            stringHeader = stringHeader.Replace("{%DEVICE_TYPE%}", deviceType);
            headerView.Text = stringHeader;

            TextView aboutGridView = view.FindViewById<TextView>(Resource.Id.textViewAboutGrid);
            var stringAbout = Application.Context.GetString(Resource.String.AboutGridText);
            var app = Application.Context;  
            // The version code comes from the package of the running application.
            // PackageInfoCompat returns it as a long, and it is shown as a whole number rather
            // than a version name.
            var packageInfo = Context.PackageManager.GetPackageInfo(app.PackageName, 0);
            var versionCode = PackageInfoCompat.GetLongVersionCode(packageInfo);
            int versionNumber = (int)versionCode;
            stringAbout = stringAbout.Replace("{%2$APP_VERSION%2$}", versionNumber.ToString());
            aboutGridView.Text = stringAbout;

            #endregion


            return view;
        }
    }
}
