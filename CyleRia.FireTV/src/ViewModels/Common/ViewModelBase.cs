/*
 * Shared base for MvvmCross view models, in a plain form and a form with a navigation parameter T,
 * which repeat the same logic. Each resolves its services from IOContainer and listens to
 * connectivity and account changes only while its view is showing. On Initialize it runs device
 * setup: first-start registration or login, or a fresh login when the access token is invalid. It
 * then loads the access mode, whose setter also raises the derived IsActivated and IsSubscribed
 * flags.
 */
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using CyleRia.FireTV.Contracts;
using System;
using CyleRia.Core.BusinessLogic.Services;
using CyleRia.Core.Contracts.Managers;
using CyleRia.Core.Contracts.Services;
using CyleRia.Core.Helpers;
using Unity;
using System.Threading.Tasks;
using System.ComponentModel;
using CyleRia.FireTV.Models;
using CyleRia.Core.Models.Enums;
using System.Collections.Generic;
using CyleRia.Core.Models.Api;
using static CyleRia.Core.Helpers.ConstantHelper;
using TrackerEvents = CyleRia.Core.Helpers.ConstantHelper.TrackerEvents;

namespace CyleRia.FireTV.ViewModels.Common
{
	public abstract partial class ViewModelBase : MvxViewModel, IViewModelBase
	{
		#region Fields

		readonly protected IMvxNavigationService _navigationService;
		protected readonly IDataManager DataManager;
		protected readonly IConnectivityService _connectivityService;
		protected readonly IAccessManager AccessManager;
		protected readonly ITrackerService _trackerService;
		protected readonly IAccountManager _accountManager;


		/// <summary>
		/// Set in Initialize: true while Settings.IsNewToYoga has no value yet, which sends startup
		/// down the register-or-login branch.
		/// </summary>
		private bool _firstStart;

		/// <summary>
		/// Protected so a derived view model can set it; while it stays false, every reconnect
		/// reported to OnConnectivityChanged reruns Initialize.
		/// </summary>
		protected bool _initializedWithoutErrors;
		protected bool _wasPaused;
		protected bool _isInternetConnection;
		private bool _isLoading;
		protected AccessMode _accessMode;

		#endregion

		#region Constructor

		/// <summary>
		/// Only the navigation service is injected; the rest come from IOContainer.Container, which
		/// must already have registrations for all five interfaces before any view model is built.
		/// </summary>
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

		#endregion

		#region IViewModelBase

		public override void ViewAppearing()
		{
			base.ViewAppearing();
			// Subscribed here and removed in ViewDisappearing, so a hidden view model gets no
			// connectivity or account events and the services' event lists do not keep holding it.
			_connectivityService.ConnectivityChanged += OnConnectivityChanged;
			_accountManager.PropertyChanged += _accountManager_PropertyChanged;
			// Skipped on first appearance; after a disappearance the connectivity service is asked
			// to check its status again, and the flag is cleared so this runs once per return.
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

		#endregion
		#region Properties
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
			get
			{
				return _accessMode;
			}
			set
			{
				// IsActivated and IsSubscribed are computed from AccessMode and have no setters,
				// so their changes are raised here by hand, even when SetProperty found the value
				// unchanged.
				SetProperty(ref _accessMode, value);
				RaisePropertyChanged("IsActivated");
				RaisePropertyChanged(nameof(IsSubscribed));
			}
		}

		public bool IsSubscribed
		{
			get
			{
				if (AccessMode.AccessState == AccessStateEnum.Subscription)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
		}

		/// <summary>
		/// True for a registered trial, an expired registered trial or a subscription; a null
		/// AccessMode makes every comparison false, so the result is false. For example,
		/// UserRegisteredTrialExpired gives true here but false for IsSubscribed.
		/// </summary>
		public bool IsActivated => AccessMode?.AccessState == AccessStateEnum.UserRegisteredTrial
			|| AccessMode?.AccessState == AccessStateEnum.UserRegisteredTrialExpired
			|| AccessMode?.AccessState == AccessStateEnum.Subscription;

		#endregion

		#region Private methods

		private void _accountManager_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Only the AccessMode property of the account manager is mirrored; a new AccessMode
			// with its AccessState and DaysRemaining is assigned, so the setter runs and the
			// derived flags are raised.
			if (e.PropertyName == nameof(IAccountManager.AccessMode))
			{
				AccessMode =  
				new AccessMode() {
				AccessState = _accountManager.AccessMode.AccessState,
				DaysRemaining = _accountManager.AccessMode.DaysRemaining};
            }
        }

		#endregion  

		#region Initialize

		public override async Task Initialize()
		{
			await base.Initialize();

			IsInternetConnection = _connectivityService.IsConnected;

			_firstStart = !Settings.IsNewToYoga.HasValue;
			if (_firstStart)
			{
				_trackerService.TrackEvent(TrackerEvents.FG_APP_OPENED, default(Dictionary<string, string>));
				var deviceInfo = await DataManager.GetDeviceInfo();
				// No device info returned: registration, which also logs in when it succeeds.
				if (deviceInfo == null)
				{
					await RegisterDevice();
				}
				else
				{
					// Device info exists, so a login is tried first; if it fails, registration is
					// the fallback, and only a successful login here sets IsNewToYoga to false
					// (RegisterDevice sets it itself).
					var loginResult = await LoginDevice();
					if (!loginResult)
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
			// Runs on every path, after any login or registration has finished, whether or not it
			// succeeded.
			AccessMode = await _accountManager.GetAccessModeAsync();
		}

		/// <summary>
		/// Re-login for a returning device; a failed login falls back to registering the device
		/// again.
		/// </summary>
		private async Task Login()
		{
			var loginDeviceResult = await LoginDevice();
			if (!loginDeviceResult)
			{
				LogHelper.Error(new Exception("Start Up Failure - Login Device failed after First Start, reregistering"), "Device ID=" + DeviceInfoHelper.DeviceId);
				await RegisterDevice();
			}
		}

		/// <summary>
		/// async void because it is an event handler; while initialization has not succeeded, a
		/// reconnect reruns the whole Initialize before IsInternetConnection takes the event's
		/// value, so Initialize's own snapshot is overwritten by it.
		/// </summary>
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

	/// <summary>
	/// Same members and startup flow as ViewModelBase, for MvvmCross view models that receive a
	/// navigation parameter of type T; the two classes share no code, so a change to one must be
	/// repeated in the other.
	/// </summary>
	public abstract class ViewModelBase<T> : MvxViewModel<T>, IViewModelBase
	{
		#region Fields

		readonly protected IMvxNavigationService _navigationService;
		protected readonly IDataManager DataManager;
		protected readonly IConnectivityService _connectivityService;
		protected readonly IAccessManager AccessManager;
		protected readonly ITrackerService _trackerService;
		protected readonly IAccountManager _accountManager;


		private bool _firstStart;

		protected bool _initializedWithoutErrors;
		protected bool _wasPaused;
		protected bool _isInternetConnection;
		private bool _isLoading;
		protected AccessMode _accessMode;

		#endregion

		#region Constructor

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

		#endregion

		#region IViewModelBase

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

		#endregion
		#region Properties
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
			get
			{
				return _accessMode;
			}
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
				if (AccessMode.AccessState == AccessStateEnum.Subscription)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
		}

		public bool IsActivated => AccessMode?.AccessState == AccessStateEnum.UserRegisteredTrial
			|| AccessMode?.AccessState == AccessStateEnum.UserRegisteredTrialExpired
			|| AccessMode?.AccessState == AccessStateEnum.Subscription;

		#endregion
		#region Private methods

		private void _accountManager_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == nameof(IAccountManager.AccessMode))
			{
				AccessMode =
				new AccessMode()
				{ 
				AccessState = _accountManager.AccessMode.AccessState,
				DaysRemaining = _accountManager.AccessMode.DaysRemaining};
            }
        }

		#endregion 

		#region Initialize

		public override async Task Initialize()
		{
			await base.Initialize();

			IsInternetConnection = _connectivityService.IsConnected;

			// Same branches as ViewModelBase.Initialize: first start registers or logs in,
			// otherwise a fresh login only when the access token is invalid.
			_firstStart = !Settings.IsNewToYoga.HasValue;
			if (_firstStart)
			{
				_trackerService.TrackEvent(TrackerEvents.FG_APP_OPENED, default(Dictionary<string, string>));
				var deviceInfo = await DataManager.GetDeviceInfo();
				if (deviceInfo == null)
				{
					await RegisterDevice();
				}
				else
				{
					var loginResult = await LoginDevice();
					if (!loginResult)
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

		private async Task Login()
		{
			var loginDeviceResult = await LoginDevice();
			if (!loginDeviceResult)
			{
				LogHelper.Error(new Exception("Start Up Failure - Login Device failed after First Start, reregistering"), "Device ID=" + DeviceInfoHelper.DeviceId);
				await RegisterDevice();
			}
		}

		/// <summary>
		/// Own copy of the device login: a non-blank token from DataManager.Login and then an
		/// access state other than Unknown give true; each failure is logged with the device ID.
		/// </summary>
		private async Task<bool> LoginDevice()
		{
			var deviceToken = await DataManager.Login();
			if (!string.IsNullOrWhiteSpace(deviceToken))
			{
				var accessState = await AccessManager.UpdateAccessState();
				if (accessState != AccessStateEnum.Unknown)
				{
					return true;
				}
				else
				{
					LogHelper.Error(new Exception("Start Up Failure - Login Device Access Mode Invalid"), "Device ID=" + DeviceInfoHelper.DeviceId);
					return false;
				}
			}
			else
			{
				LogHelper.Error(new Exception("Start Up Failure - Login Device Failed w No Token"), "Device ID=" + DeviceInfoHelper.DeviceId);
				return false;
			}
		}

		/// <summary>
		/// A failed registration returns without logging and leaves Settings.IsNewToYoga unset, so
		/// a later Initialize takes the first-start branch again unless something else sets it.
		/// </summary>
		private async Task RegisterDevice()
		{
			var registerDeviceResult = await DataManager.RegisterDevice();
			if (registerDeviceResult)
			{
				Settings.IsNewToYoga = false;
				var loginResult = await LoginDevice();
				if (!loginResult)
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
