/*
 * Base activity that turns two view-model flags into full-screen blocking dialogs. IsLoading shows
 * a loading cover, and a false IsInternetConnection shows a connection-lost notice. OnCreate
 * builds both dialogs, applies the current flag values once, then subscribes to PropertyChanged so
 * later changes show or dismiss them. Permission results are also forwarded to Xamarin.Essentials.
 */
using Android.Content.PM;
using Android.OS;
using MvvmCross.Platforms.Android.Views;
using System.ComponentModel;
using CyleRia.FireTV.Contracts;

namespace CyleRia.FireTV.Views.Common
{
    public class ActivityBase<T> : MvxActivity<T> where T : class, IViewModelBase
    {
        /// <summary>
        /// These dialogs cannot be cancelled by touch or Back and exist only after base OnCreate
        /// has run in a subclass.
        /// </summary>
        protected Android.App.Dialog _loadingDialog;
        protected Android.App.Dialog _connectionLostDialog;
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            _loadingDialog = new Android.App.Dialog(this, Resource.Style.Theme_Dialog_Translucent_Full_Screen);
            _loadingDialog.SetCancelable(false);
            _loadingDialog.SetCanceledOnTouchOutside(false);
            _loadingDialog.SetContentView(Resource.Layout.LoadingCoverFragment);

            _connectionLostDialog = new Android.App.Dialog(this, Resource.Style.Theme_Dialog_Translucent_Full_Screen);
            _connectionLostDialog.SetCancelable(false);
            _connectionLostDialog.SetCanceledOnTouchOutside(false);
            _connectionLostDialog.SetContentView(Resource.Layout.precacheLostNotificationPage);

            // This is an explicit cast, so a DataContext that does not implement
            // INotifyPropertyChanged throws InvalidCastException here.
            INotifyPropertyChanged viewModel = (INotifyPropertyChanged)DataContext;

            // The current value is applied before subscribing because PropertyChanged reports only
            // later changes. A view model that is already loading would otherwise show no cover.
            if ((viewModel as IViewModelBase).IsLoading && !_loadingDialog.IsShowing)
            {
                _loadingDialog?.Show();
            }

            // The handler ignores other property names. It shows the dialog only if it is hidden
            // and dismisses it only if it is showing, so repeated notifications with the same
            // value change nothing.
            viewModel.PropertyChanged += (sender, args) =>
            {
                if (!args.PropertyName.Equals("IsLoading"))
                {
                    return;
                }

                if ((viewModel as IViewModelBase).IsLoading)
                {
                    if (!_loadingDialog.IsShowing)
                        _loadingDialog?.Show();
                }
                else
                {
                    if (_loadingDialog.IsShowing)
                        _loadingDialog?.Dismiss();
                }
            };

            if (!ViewModel.IsInternetConnection && !_connectionLostDialog.IsShowing)
            {
                _connectionLostDialog?.Show();
            }

            viewModel.PropertyChanged += (sender, args) =>
            {
                if (!args.PropertyName.Equals("IsInternetConnection"))
                {
                    return;
                }

                if (!ViewModel.IsInternetConnection)
                {
                    if(!_connectionLostDialog.IsShowing)
                        _connectionLostDialog?.Show();
                }
                else
                {
                    if (_connectionLostDialog.IsShowing)
                        _connectionLostDialog?.Dismiss();
                }
            };
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [Android.Runtime.GeneratedEnum] Permission[] grantResults)
        {
            // Xamarin.Essentials receives the result first so its pending permission requests can
            // complete, then the base handling runs.
            Xamarin.Essentials.Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }
    }
}
