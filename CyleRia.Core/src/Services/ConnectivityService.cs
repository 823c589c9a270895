/*
 * Tracks whether the app can actually reach its API by combining platform connectivity events with
 * periodic pings sent through a Refit client. StartTracking subscribes to platform changes and
 * starts a one-shot timer that reschedules itself. Each platform event or timer tick runs Ping and
 * then, through OnConnectivityChanged and OnConnectivityTypeChanged, updates the shared
 * _isConnected flag and raises this service's events on the main thread. A positive report is
 * confirmed by a ping before it is stored, while a negative one is taken as is. StopTracking
 * clears _isTracking, which ends the timer chain at its next tick and makes timer pings return
 * true.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Refit;
using System.Net.Http;
using CyleRia.Core.Helpers;
using System.Collections.Generic;
using CyleRia.Core.Contracts.Services;
using Xamarin.Essentials;
using ConnectivityChangedEventArgs = CyleRia.Core.Contracts.Services.ConnectivityChangedEventArgs;

namespace CyleRia.Core.Services
{
    public class ConnectivityService : IConnectivityService
    {
        private readonly IRefitService _refitService;
        private readonly ITimerService _timerService;
        /// <summary>
        /// Null until the first platform event arrives; it holds a copied list, so later events are
        /// compared against a snapshot.
        /// </summary>
        private IList<ConnectionProfile> previousConnectionProfiles;
        private NetworkAccess previousConnectionState;
        /// <summary>
        /// Stops a second subscription and ends the timer chain when it is cleared.
        /// </summary>
        private bool _isTracking;

        public event ConnectivityChangedEventHandler ConnectivityChanged;
        public event ConnectivityTypeChangedEventHandler ConnectivityTypeChanged;

        /// <summary>
        /// Starts true, so IsConnected depends only on the platform state until a ping or an
        /// assumption says otherwise.
        /// </summary>
        private bool _isConnected = true;
        public bool IsConnected
        {
            get
            {
                LogHelper.Debug($"Connectivity.NetworkAccess == NetworkAccess.Internet:" +
                    $"{Connectivity.NetworkAccess == NetworkAccess.Internet}, _isConnected: {_isConnected}");

                // Both must hold: the platform must report Internet access, and the last ping or
                // assumption must have succeeded.
                return Connectivity.NetworkAccess == NetworkAccess.Internet && _isConnected;
            }
        }

        public IEnumerable<ConnectionType> ConnectionTypes
        {
            get
            {
                LogHelper.Debug();

                return ConvertConnectionProfiles(Connectivity.ConnectionProfiles);
            }
        }

        public ConnectivityService(ITimerService timerService)
        {
            LogHelper.Debug();

            // The 5-second timeout bounds each ping attempt, so one failed Ping with the default
            // pause takes at most about 3 × 5 + 2 × 5 = 25 seconds.
            _refitService = RestService.For<IRefitService>(new HttpClient
            {
                BaseAddress = new Uri(ConstantHelper.BaseApiUrl),
                Timeout = TimeSpan.FromSeconds(5)
            });

            _timerService = timerService;
        }

        public void StartTracking(int interval = 20, int pause = 5)
        {
            LogHelper.Debug();

            // Returning early keeps repeated calls from adding another handler or a second timer
            // chain.
            if (_isTracking)
            {
                return;
            }

            LogHelper.Debug();

            Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;
            _isTracking = true;
            SheduleTimer(interval, pause);

            // Reports the platform state after a 2-second delay; OnConnectivityChanged then checks
            // a true value with a ping.
            Task.Run(async () =>
            {
                await Task.Delay(2000);
                OnConnectivityChanged(this, new ConnectivityChangedEventArgs { IsConnected = Connectivity.NetworkAccess == NetworkAccess.Internet });
            });
        }

        public void StopTracking()
        {
            LogHelper.Debug();

            Connectivity.ConnectivityChanged -= Connectivity_ConnectivityChanged;
            // The pending timer callback sees this flag and stops rescheduling.
            _isTracking = false;
        }

        public async void InitiativeCheckStatus(bool isConnectedAssumption)
        {
            LogHelper.Debug($"isConnectedAssumption: {isConnectedAssumption}");
            // The caller's assumption is raised first so that listeners update right away;
            // OnConnectivityChanged pings a true assumption before storing it.
            _isConnected = isConnectedAssumption;
            OnConnectivityChanged(this, new ConnectivityChangedEventArgs { IsConnected = _isConnected });

            // Do a ping destination
            var pingResult = await Ping(initiated: true);
            LogHelper.Debug($"ping result: {pingResult}");

            // A second event is raised only when the direct ping disagrees with the stored flag.
            if (pingResult != _isConnected)
            {
                _isConnected = pingResult;

                // fire connectivity status changed event
                OnConnectivityChanged(this, new ConnectivityChangedEventArgs { IsConnected = _isConnected });
            }
        }

        private async Task<bool> Ping(bool initiated = false, int pause = 5)
        {
            LogHelper.Debug($"initiated: {initiated}");

            // Timer pings made while not tracking report connected without sending a request;
            // callers that pass initiated still ping.
            if (!_isTracking && !initiated)
            {
                return true;
            }

            LogHelper.Debug("Started");

            var ping = false;
            var loopNumber = 3;

            // Makes up to three attempts. The first success returns true at once, and a failure
            // waits pause seconds unless it was the last attempt.
            for (var i = 0; i < loopNumber; i++)
            {
                LogHelper.Debug($"loop number: {i}");

                try
                {
                    await _refitService.Ping();
                    LogHelper.Debug("Finished succesful");
                    return true;
                }
                catch
                {
                    // Dismisses any loading dialog when an attempt fails.
                    UserDialogs.Instance.HideLoading();
                    LogHelper.Debug($"Finished failed loop {i}");
                    ping = false;
                }

                if (i < loopNumber - 1)
                {
                    await Task.Delay(TimeSpan.FromSeconds(pause));
                }
            }

            LogHelper.Debug("Finished");

            return ping;
        }

        private void SheduleTimer(int interval, int pause)
        {
            LogHelper.Debug();

            // The callback returns false, so the timer never repeats on its own. The next timer is
            // started only after the ping finishes, which keeps checks from overlapping and starts
            // each one interval seconds after the previous ping ends.
            _timerService.StartTimer(TimeSpan.FromSeconds(interval), () =>
            {
                if (!_isTracking)
                {
                    return false;
                }

                Task.Factory.StartNew(async () =>
                {
                    LogHelper.Debug("Started");

                    var oldCoonection = _isConnected;
                    var pingResult = await Ping(pause: pause);
                    _isConnected = pingResult;
                    LogHelper.Debug($"ping result: {_isConnected}, oldCoonection: {oldCoonection}");

                    // Both events are raised only when the ping changes the stored state; each
                    // handler pings again if the new state is true.
                    if (oldCoonection != _isConnected)
                    {
                        // fire connectivity status changed event
                        OnConnectivityChanged(this, new ConnectivityChangedEventArgs { IsConnected = _isConnected });
                        OnConnectivityTypeChanged(this, new ConnectivityTypeChangedEventArgs { IsConnected = _isConnected, ConnectionTypes = ConnectionTypes });
                    }

                    // Tracking may have stopped while the ping was running.
                    if (_isTracking)
                    {
                        // reinstance timer if needed
                        SheduleTimer(interval, pause);
                    }
                });

                // kill current timer
                return false;
            });
        }

        private async void OnConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            LogHelper.Debug($"e.IsConnected: {e.IsConnected}");

            // A positive report is confirmed with a ping; a negative one is stored without one.
            if (e.IsConnected)
            {
                e.IsConnected = await Ping(initiated: true);
                LogHelper.Debug($"ping result: {e.IsConnected}");
            }

            _isConnected = e.IsConnected;

            // Handlers run on the main thread, so subscribers may touch UI objects.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                ConnectivityChanged?.Invoke(sender, e);
            });
        }

        private async void OnConnectivityTypeChanged(object sender, ConnectivityTypeChangedEventArgs e)
        {
            LogHelper.Debug($"e.IsConnected: {e.IsConnected}");

            if (e.IsConnected)
            {
                e.IsConnected = await Ping(initiated: true);
                LogHelper.Debug($"ping result: {e.IsConnected}");
            }

            _isConnected = e.IsConnected;

            MainThread.BeginInvokeOnMainThread(() =>
            {
                ConnectivityTypeChanged?.Invoke(sender, e);
            });
        }

        private void Connectivity_ConnectivityChanged(object sender, Xamarin.Essentials.ConnectivityChangedEventArgs e)
        {
            // Only fire if the connection profiles have changed
            if (previousConnectionProfiles == null || !e.ConnectionProfiles.SequenceEqual(previousConnectionProfiles))
            {
                // Update the saved state
                previousConnectionProfiles = e.ConnectionProfiles.ToList();

                // fire connectivity type changed event
                OnConnectivityTypeChanged(this, new ConnectivityTypeChangedEventArgs { IsConnected = e.NetworkAccess == NetworkAccess.Internet, ConnectionTypes = ConvertConnectionProfiles(e.ConnectionProfiles) });
            }

            // Only fire if the NetworkAccess has changed
            if (previousConnectionState == NetworkAccess.Unknown || e.NetworkAccess != previousConnectionState)
            {
                // Update the saved state
                previousConnectionState = e.NetworkAccess;

                // fire connectivity status changed event
                OnConnectivityChanged(this, new ConnectivityChangedEventArgs { IsConnected = e.NetworkAccess == NetworkAccess.Internet });
            }
        }

        private IEnumerable<ConnectionType> ConvertConnectionProfiles(IEnumerable<ConnectionProfile> connectionProfiles)
        {
            // Each profile is cast to ConnectionType; Select is lazy, so the cast runs each time
            // the result is enumerated.
            return connectionProfiles.Select(item => (ConnectionType)item);
        }
    }
}
