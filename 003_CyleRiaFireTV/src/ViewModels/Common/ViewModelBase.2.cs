using System;
using System.ComponentModel;
using System.Threading.Tasks;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using Unity;
using CyleRia.Core.BusinessLogic.Services;
using CyleRia.Core.Contracts.Managers;
using CyleRia.Core.Contracts.Services;
using CyleRia.Core.Helpers;
using CyleRia.Core.Models.Api;
using CyleRia.Core.Models.Enums;
using CyleRia.Core.Models.Views;
using CyleRia.FireTV.Contracts;
using CyleRia.FireTV.Models;

namespace CyleRia.FireTV.ViewModels.Common
{
    public abstract class ViewModelBase : MvxViewModel, IViewModelBase
    {
        protected readonly IMvxNavigationService _navigationService;
        protected readonly IDataManager DataManager;
        protected readonly IConnectivityService _connectivityService;
        protected readonly IAccessManager AccessManager;
        protected readonly ITrackerService _trackerService;
        protected readonly IAccountManager _accountManager;
        private bool _firstStart;
        protected bool _isInternetConnection;
        private bool _isLoading;
        protected bool _initializedWithoutErrors;
        protected bool _wasPaused;

        protected AccessMode _accessMode;

        public ViewModelBase(IMvxNavigationService navigationService)
        {
            _navigationService = navigationService;

            DataManager = IOContainer.Container.Resolve<IDataManager>();
            _connectivityService = IOContainer.Container.Resolve<IConnectivityService>();
            AccessManager = IOContainer.Container.Resolve<IAccessManager>();
            _trackerService = IOContainer.Container.Resolve<ITrackerService>();
            _accountManager = IOContainer.Container.Resolve<IAccountManager>();

            _accessMode = new AccessMode();
        }

        public override void ViewAppearing()
        {
            base.ViewAppearing();
            _connectivityService.ConnectivityChanged += OnConnectivityChanged;
            _accountManager.PropertyChanged += _accountManager_PropertyChanged;
            if (_wasPaused)
            {
                _connectivityService.InitiativeCheckStatus(true);
                _wasPaused = false;
            }
        }

        public override void ViewDisappearing()
        {
            base.ViewDisappearing();
            _connectivityService.ConnectivityChanged -= OnConnectivityChanged;
            _accountManager.PropertyChanged -= _accountManager_PropertyChanged;
            _wasPaused = true;
        }

        public bool IsInternetConnection
        {
            get => _isInternetConnection;
            set => SetProperty(ref _isInternetConnection, value);
        }

        public bool IsLoading
        {
            get => _isLoading;
            set => SetProperty(ref _isLoading, value);
        }

        public AccessMode AccessMode
        {
            get => _accessMode;

            set
            {
                SetProperty(ref _accessMode, value);
                RaisePropertyChanged("IsActivated");
                RaisePropertyChanged(nameof(IsSubscribed));
            }
        }

        public bool IsSubscribed
        {
            get
            {
                if (AccessMode.AccessState == AccessStateEnum.Subscribed)
                {
                    return true;
                }

                return false;
            }
        }

        private void _accountManager_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if(e.PropertyName == nameof(AccessMode))
            {
                AccessMode = new AccessMode
                    {
                        AccessState = _accountManager.AccessMode.AccessState,
                        DaysRemaining = _accountManager.AccessMode.DaysRemaining
                    };
            }
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            IsInternetConnection = _connectivityService.IsConnected;

            _firstStart = Settings.IsNewToYoga == null;
            if (_firstStart)
            {
                _trackerService.TrackEvent(ConstantHelper.TrackerEvents.FG_APP_OPENED);

                //Don't know if device is registered on backend API
                DeviceInfoApiModel deviceInfo = await DataManager.GetDeviceInfo();
                if (deviceInfo == null)
                {
                    await RegisterDevice();
                }
                else
                {
                    bool ok = await LoginDevice();
                    if (!ok)
                    {
                        LogHelper.Error(new Exception("Start Up Failure - Login Device failed after Get Device Info on First Start"), "Device ID=" + DeviceInfoHelper.DeviceId);
                        await RegisterDevice();
                    }
                    else
                    {
                        Settings.IsNewToYoga = false;
                    }
                }
            }
            else if (_accountManager.IsAccessTokenInvalid())
            {
                await Login();
            }

            AccessMode = await _accountManager.GetAccessModeAsync();
        }

        #region Connectivity

        private async Task Login()
        {
            bool ok = await LoginDevice();
            if (!ok)
            {
                LogHelper.Error(new Exception("Start Up Failure - Login Device failed after First Start, reregistering"), "Device ID=" + DeviceInfoHelper.DeviceId);
                await RegisterDevice();
            }
        }

        private async Task<bool> LoginDevice()
        {
            var token = await DataManager.Login();
            if (!string.IsNullOrWhiteSpace(token))
            {
                var loginAccessState = await AccessManager.UpdateAccessState();
                if (loginAccessState != AccessStateEnum.None)
                {
                    return true;
                }
                else
                {
                    LogHelper.Error(new Exception("Start Up Failure - Login Device Access Mode Invalid"), "Device ID=" + DeviceInfoHelper.DeviceId);
                }
            }
            else
            {
                LogHelper.Error(new Exception("Start Up Failure - Login Device Failed w No Token"), "Device ID=" + DeviceInfoHelper.DeviceId);
            }

            return false;
        }

        private async Task RegisterDevice()
        {
            var isDeviceRegistered = await DataManager.RegisterDevice();
            if (isDeviceRegistered)
            {
                Settings.IsNewToYoga = false;

                bool ok = await LoginDevice();
                if (!ok)
                {
                    LogHelper.Error(new Exception("Start Up Failure - Device login failed right after registration"), "Device ID=" + DeviceInfoHelper.DeviceId);
                }
            }
        }

        protected virtual async void OnConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            if (e.IsConnected && !_initializedWithoutErrors)
            {
                await Initialize();
            }

            IsInternetConnection = e.IsConnected;
        }

        #endregion
    }
}
