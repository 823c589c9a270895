/*
 * Caches and tracks the user's access mode, made of access state and days remaining, on top of
 * IAccessManager, and raises PropertyChanged so bound views refresh. GetAccessModeAsync refreshes
 * through IAccessManager on first load or while the state is unknown. StartTracking schedules
 * PeriodicAccessCheck on the main looper, and that check reruns and reschedules itself until
 * StopTracking clears the flag. Token validity and logout work directly on the stored Settings
 * values.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Android.App;
using Android.OS;
using Unity;
using CyleRia.Core.BusinessLogic.Services;
using CyleRia.Core.Contracts.Managers;
using CyleRia.Core.Helpers;
using CyleRia.Core.Models.Enums;
using CyleRia.FireTV.Contracts;
using CyleRia.FireTV.Models;

namespace CyleRia.FireTV.Managers
{
    public class AccountManager : IAccountManager, INotifyPropertyChanged
    {
        private readonly IAccessManager _accessManager;

        /// <summary>
        /// Stays true until an UpdateAccessState call returns a known state, which forces at least
        /// one refresh even when a cached state exists.
        /// </summary>
        private bool _firstLoad;
        private bool _isTracking;
        private AccessMode _accessMode;

        public AccountManager()
        {
            _accessManager = IOContainer.Container.Resolve<IAccessManager>();
            _firstLoad = true;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public AccessMode AccessMode
        {
            get
            {
                return _accessMode;
            }
            set
            {
                _accessMode = value;
                OnPropertyChanged(nameof(AccessMode));
            }
        }

        public async Task<AccessMode> GetAccessModeAsync()
        {
            try
            {
                // Example: on the first call with a cached Subscription state, _firstLoad still
                // forces an update. If that update returns Unknown, _firstLoad stays true and the
                // next call tries again.
                if (_accessManager.AccessState == AccessStateEnum.Unknown || _firstLoad)
                {
                    var accessState = await _accessManager.UpdateAccessState();
                    if (accessState != AccessStateEnum.Unknown)
                    {
                        _firstLoad = false;
                    }
                }

                // The values are read from _accessManager rather than from the returned state, so
                // when the update is skipped its cached fields are used.
                AccessMode = new AccessMode
                {
                    AccessState = _accessManager.AccessState,
                    DaysRemaining = _accessManager.DaysRemaining
                };

                return AccessMode;
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
                // On any exception the caller gets a fresh Unknown result, while the cached
                // AccessMode property keeps its previous value.
                return new AccessMode
                {
                    AccessState = AccessStateEnum.Unknown,
                    DaysRemaining = 0
                };
            }
        }

        public bool IsAccessTokenInvalid()
        {
            if (!string.IsNullOrEmpty(Settings.PrivateAccessToken))
            {
                // A token counts as invalid when it expires within the next hour; for example, an
                // expiry 40 minutes away gives true. An empty token gives false.
                if (Settings.TokenExpirationDate < DateTime.UtcNow.AddHours(1))
                {
                    return true;
                }
            }
            return false;
        }

        public void LogOut()
        {
            Settings.AccessState = AccessStateEnum.Unknown;
            Settings.DaysRemaining = 0;
            Settings.PrivateAccessToken = string.Empty;
            Settings.TokenExpirationDate = DateTime.MinValue;
        }

        public void StartTracking(TimeSpan interval)
        {
            _isTracking = true;

            StartTimer(interval, PeriodicAccessCheck);
        }

        public void StopTracking()
        {
            _isTracking = false;
        }

        private async Task<bool> PeriodicAccessCheck()
        {
            var accessState = await _accessManager.UpdateAccessState();
            // Only a change of state raises PropertyChanged. The existing AccessMode object is
            // mutated in place, so a change in days remaining alone raises no notification.
            if (accessState != AccessMode.AccessState)
            {
                AccessMode.AccessState = _accessManager.AccessState;
                AccessMode.DaysRemaining = _accessManager.DaysRemaining;
                OnPropertyChanged(nameof(AccessMode));
            }

            // The returned flag ends the loop: after StopTracking, the next tick still runs once
            // and then stops rescheduling.
            return _isTracking;
        }

        private void OnPropertyChanged([CallerMemberName] string name = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        private void StartTimer(TimeSpan interval, Func<Task<bool>> callback)
        {
            // Each tick is posted on a new main-looper handler, so the callback starts on the UI
            // thread. That handler is disposed once its single post has run.
            var handler = new Handler(Application.Context.MainLooper);

            handler.PostDelayed(async () =>
            {
                var keepRunning = await callback();
                if (keepRunning)
                {
                    StartTimer(interval, callback);
                }

                handler.Dispose();
                handler = null;
            },
            (long)interval.TotalMilliseconds);
        }
    }
}
