/*
 * Plays media for either a class or a bare URL and reacts to network changes while its view is
 * visible. Prepare chooses the source and Url resolves what to play. Initialize records the
 * starting connection state that the connectivity handler compares against. The reload and
 * lost-connection commands are set from outside through their properties and run only when the
 * connection actually flips.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using CyleRia.FireTV.ViewModels.Common;
using CyleRia.Core.Models.Views;
using CyleRia.Core.Helpers;
using CyleRia.Core.Contracts.Services;

namespace CyleRia.FireTV.ViewModels
{
    public class VideoPageViewModel : ViewModelBase<Dictionary<string, object>>
    {
        private bool _prevConnectionState;

        private ClassModel _class;
        public ClassModel Class
        {
            get { return _class; }
            set { SetProperty(ref _class, value); }
        }
        private string _mediaUrl;
        public string Url
        {
            get
            {
                // A URL from Prepare wins. Otherwise audio classes use DownloadUrl and all others
                // use StreamUrl. For example, an audio class with a null DownloadUrl yields an
                // empty string, not its StreamUrl.
                if(_mediaUrl!=null) { return _mediaUrl; }
                if (_class != null && _class.IsAudio) { return _class?.DownloadUrl ?? string.Empty; }
                return _class?.StreamUrl ?? string.Empty;
            }
        }

        public VideoPageViewModel(IMvxNavigationService mvxNavigationService) : base(mvxNavigationService) { }

        public override void Prepare(Dictionary<string, object> parameter)
        {
            // If both keys are present, the class wins and the media URL is ignored.
            if (parameter.ContainsKey(ConstantHelper.ClassParameter))
            {
                Class = parameter[ConstantHelper.ClassParameter] as ClassModel;
            }
            else if(parameter.ContainsKey(ConstantHelper.MediaUrlParameter))
            {
                _mediaUrl = parameter[ConstantHelper.MediaUrlParameter] as string;
            }
        }

        public async override Task Initialize()
        {
            try
            {
                await base.Initialize();
                
                _prevConnectionState = _connectivityService.IsConnected;
                _initializedWithoutErrors = true;
            }
            catch (Exception exception)
            {
                LogHelper.Error(exception);
            }
        }

        private IMvxCommand _lostConnectionCommand;
        public IMvxCommand LostConnectionCommand
        {
            get => _lostConnectionCommand;
            set => SetProperty(ref _lostConnectionCommand, value);
        }

        private IMvxAsyncCommand <bool> _reloadCommand;
        public IMvxAsyncCommand<bool> ReloadCommand
        {
            get => _reloadCommand;
            set => SetProperty(ref _reloadCommand, value);
        }

        public override void ViewAppearing()
        {
            base.ViewAppearing();
            // Subscribing here and removing the handler in ViewDisappearing limits it to the time
            // the view is shown. The pair must stay balanced, because subscribing twice makes the
            // handler run twice per event.
            _connectivityService.ConnectivityChanged += OnConnectivity_Changed;
        }

        public override void ViewDisappearing()
        {
            base.ViewDisappearing();
            _connectivityService.ConnectivityChanged -= OnConnectivity_Changed;
        }

        private async void OnConnectivity_Changed(object sender, ConnectivityChangedEventArgs e)
        {
            // Only changes count. When the previous state is true, a false event runs
            // LostConnectionCommand once, and later false events do nothing. The next true event
            // runs ReloadCommand with false.
            if (e.IsConnected && (_prevConnectionState != e.IsConnected))
            {
                await ReloadCommand?.ExecuteAsync(false);
            }
            else if (!e.IsConnected && (_prevConnectionState != e.IsConnected))
            {
                LostConnectionCommand?.Execute();
            }
            _prevConnectionState = e.IsConnected;
        }
    }
}
