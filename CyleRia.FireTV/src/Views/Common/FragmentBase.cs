/*
 * Base fragment that mirrors the view model's IsLoading flag with a full-screen loading dialog
 * that cannot be cancelled. OnCreate builds the dialog on the host activity, shows it if loading
 * is already under way, then toggles it on each IsLoading change.
 */
using Android.App;
using Android.OS;
using MvvmCross.Platforms.Android.Views.Fragments;
using System.ComponentModel;
using CyleRia.FireTV.Contracts;

namespace CyleRia.FireTV.Views.Common
{
    public class FragmentBase<T> : MvxFragment<T> where T : class, IViewModelBase
    {
        protected Dialog _loadingDialog;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // The dialog is created with the host Activity as context. Subclasses can use
            // _loadingDialog only after base OnCreate has run.
            _loadingDialog = new Dialog(Activity, Resource.Style.Theme_Dialog_Translucent_Full_Screen);
            _loadingDialog.SetCancelable(false);
            _loadingDialog.SetCanceledOnTouchOutside(false);
            _loadingDialog.SetContentView(Resource.Layout.LoadingCoverFragment);

            INotifyPropertyChanged viewModel = (INotifyPropertyChanged)DataContext;

            if ((viewModel as IViewModelBase).IsLoading && !_loadingDialog.IsShowing)
            {
                _loadingDialog?.Show();
            }

            // Only IsLoading notifications reach the show and dismiss checks. A true value while
            // the dialog is showing, or a false value while it is hidden, does nothing.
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
        }
    }
}
