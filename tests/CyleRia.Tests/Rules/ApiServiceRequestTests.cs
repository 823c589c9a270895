/*
 * These tests drive ApiService.Request's rules for offline, retry, unauthorized and bad-request
 * answers. Calls go through the Refit client that DataManager builds, taken by reflection and
 * pointed at a ScriptedServer through ConstantHelper.BaseApiUrl. Refresh records the force flag of
 * each refresh it is asked for, so tests can check how many refreshes ran and in which order. The
 * tests share app statics such as Connectivity, Settings, UserDialogs.Shown and BaseApiUrl, and
 * the collection keeps them from running in parallel with the other tests that touch those
 * statics.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Acr.UserDialogs;
using CyleRia.Core.BusinessLogic.Services;
using CyleRia.Core.Contracts.Services;
using CyleRia.Core.Helpers;
using CyleRia.Core.Models.Api;
using CyleRia.Core.Models.Enums;
using CyleRia.Core.Models.Views;
using CyleRia.Core.Repositories;
using CyleRia.Core.Managers;
using CyleRia.Core.Services;
using Xamarin.Essentials;
using Xunit;

namespace CyleRia.Tests.Rules
{
    // The request rules of Core's ApiService, driven through the app's own Refit client (DataManager's) against a local
    // listener that answers each call from a script.
    [Collection("App statics")]
    public class ApiServiceRequestTests : IDisposable
    {
        // Answers call n (1-based) with the status and body the script gives; status 0 answers with broken HTTP.
        sealed class ScriptedServer : IDisposable
        {
            /// <summary>
            /// Port 0 lets the OS pick a free port, and Url reads it back once the listener has
            /// started.
            /// </summary>
            readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);
            /// <summary>
            /// The accept loop runs on a pool thread, so it raises Calls with Interlocked.
            /// </summary>
            public int Calls;
            /// <summary>
            /// Only the request line of each call is kept, for example "GET /api/... HTTP/1.1", and
            /// it is locked because the loop writes it from another thread.
            /// </summary>
            public readonly List<string> Requests = new List<string>();

            public ScriptedServer(Func<int, (int status, string body)> script)
            {
                _listener.Start();
                Task.Run(async () =>
                {
                    while (true)
                    {
                        using var client = await _listener.AcceptTcpClientAsync();
                        var stream = client.GetStream();
                        var request = new byte[65536];
                        var read = await stream.ReadAsync(request);
                        lock (Requests) Requests.Add(Encoding.UTF8.GetString(request, 0, read).Split('\r')[0]);
                        // The script gets the 1-based call number. Status 0 writes text that is
                        // not HTTP, so the client sees a connection failure instead of a status.
                        var (status, body) = script(Interlocked.Increment(ref Calls));
                        // Content-Length is the UTF-8 byte count of the body, and Connection:
                        // close ends each exchange, so every call opens a new connection.
                        await stream.WriteAsync(Encoding.UTF8.GetBytes(status == 0 ? "broken\r\n\r\n" :
                                $"HTTP/1.1 {status} Status{status}\r\nContent-Type: application/json\r\nContent-Length: {Encoding.UTF8.GetByteCount(body)}\r\nConnection: close\r\n\r\n{body}"));
                    }
                });
            }

            public string Url => $"http://127.0.0.1:{((IPEndPoint)_listener.LocalEndpoint).Port}/";

            public void Dispose() => _listener.Stop();
        }

        readonly List<bool> _refreshes = new List<bool>();
        /// <summary>
        /// The same ApiService goes into every DataManager, so tests can call Request on it
        /// directly with the client taken out of the manager.
        /// </summary>
        readonly ApiService _service = new ApiService(new ConnectivityService(null));
        ScriptedServer _server;

        public ApiServiceRequestTests()
        {
            // Each test gets a fresh, empty temporary data directory, so no stored token or
            // settings carry over.
            Environment.SetEnvironmentVariable("DEVICE_DATA_DIR", Directory.CreateTempSubdirectory("cyleria-rules-").FullName);
            IOContainer.TypeOfDevice = ConstantHelper.TypeOfDevice.FireTV;
        }

        /// <summary>
        /// _server is null when a test never built a client.
        /// </summary>
        public void Dispose() => _server?.Dispose();

        // The client DataManager builds for the app, pointed at a scripted server.
        IRefitService Client(Func<int, (int, string)> script) =>
            (IRefitService)typeof(DataManager).GetField("_refitService", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Manager(script));

        /// <summary>
        /// Each call starts a new server and points the base URL at it, so a test uses just one.
        /// Without withStore, the filter repositories are null.
        /// </summary>
        DataManager Manager(Func<int, (int, string)> script, bool withStore = false)
        {
            _server = new ScriptedServer(script);
            ConstantHelper.BaseApiUrl = _server.Url;
            return new DataManager(_service, withStore ? new FilterRepository() : null, withStore ? new DownloadsFilterRepository() : null, null, null, new NoTracker());
        }

        sealed class NoTracker : ITrackerService { public void TrackEvent(string eventName, Dictionary<string, string> parameters = null) { } }

        Task Refresh(bool force)
        {
            _refreshes.Add(force);
            return Task.CompletedTask;
        }

        /// <summary>
        /// This is the message of the most recent toast, and it throws when none was shown.
        /// </summary>
        static string LastToast => UserDialogs.Shown.Last(d => d.Kind == "toast").Message;

        [Fact]
        public async Task Offline_MakesNoCall_AndReturnsDefault()
        {
            var api = Client(n => (200, "{}"));
            Connectivity.SetNetworkAccess(NetworkAccess.None);
            try
            {
                Assert.Null(await _service.Request(() => api.GetAccessMode(), Refresh));
                // When offline, Request gives the type's default: null for the access model and
                // false for Ping.
                Assert.False(await _service.Request(() => api.Ping(), Refresh));
            }
            finally
            {
                // Internet access is restored even when an assert fails, so later tests in the
                // collection are not left offline.
                Connectivity.SetNetworkAccess(NetworkAccess.Internet);
            }
            Assert.Equal(0, _server.Calls);
            Assert.Empty(_refreshes);
            Assert.Equal("No Internet connection", LastToast);
        }

        /// <summary>
        /// With 0 or 500 and nine scripted failures, the cap of four calls is reached first, so the
        /// result is null. With 503 and two failures, calls 1 and 2 fail and call 3 gets the body.
        /// </summary>
        [Theory]
        [InlineData(0, 9, 4, false)]    // connection failures: four calls, then the default
        [InlineData(500, 9, 4, false)]
        [InlineData(503, 2, 3, true)]   // two 5xx answers, then success on the third call
        [InlineData(404, 9, 1, false)]  // other errors are not retried
        public async Task FailuresAreRetried_UpToFourCalls(int status, int failures, int expectedCalls, bool succeeds)
        {
            var api = Client(n => n <= failures ? (status, "boom") : (200, "{\"AccessMode\":\"Subscribed\"}"));

            var result = await _service.Request(() => api.GetAccessMode());

            Assert.Equal(expectedCalls, _server.Calls);
            // The ?. turns a default null result into a null AccessMode.
            Assert.Equal(succeeds ? "Subscribed" : null, result?.AccessMode);
        }

        [Theory]
        [InlineData(1, 2, true)]    // 401 once: one forced refresh, one retry that succeeds
        [InlineData(9, 2, false)]   // 401 again after the forced refresh: no third call
        public async Task Unauthorized_WithRefresher_ForcesOneRefreshAndOneRetry(int unauthorized, int expectedCalls, bool succeeds)
        {
            var api = Client(n => n <= unauthorized ? (401, "expired") : (200, "{\"AccessMode\":\"Subscribed\"}"));

            AccessInfoApiModel result = await _service.Request(() => api.GetAccessMode(), Refresh);

            Assert.Equal(expectedCalls, _server.Calls);
            // In both cases the refresher runs exactly twice, once unforced and once forced. A
            // second 401 does not lead to another refresh.
            Assert.Equal(new[] { false, true }, _refreshes);
            Assert.Equal(succeeds, result != null);
        }

        [Fact]
        public async Task TokenNearExpiry_IsRenewedForTheUserWhoLoggedIn_WithoutAutoLogin()
        {
            // Calls 1, 3 and 6 answer with tokens, calls 2, 4 and 7 with an access mode, and call
            // 5 with "Success". The renewals therefore land on calls 3 and 6.
            var dataManager = Manager(n => (200, n == 5 ? "\"Success\"" : new[] { 2, 4, 7 }.Contains(n) ? "{\"AccessMode\":\"UserRegisteredTrial\"}" : $"\"token{n}\""));
            Assert.Equal("token1", await dataManager.Login(false, "yogafan", "Stretch123"));

            // An expiry time of now makes the token count as near expiry, so the next request
            // renews it first.
            Settings.TokenExpirationDate = DateTime.UtcNow;
            await dataManager.GetAccessMode();
            // Requests[2] is call 3, the renewal, which must carry the logged-in user's name and
            // Part.
            Assert.Matches("^GET /api/Provide\\?.*&Name=yogafan&Part=Stretch123&", _server.Requests[2]);

            Assert.True(await dataManager.Deactivate());                    // the device leaves the user: the device's own login
            Settings.TokenExpirationDate = DateTime.UtcNow;
            await dataManager.GetAccessMode();
            // After Deactivate, the renewal at call 6 sends an empty Part.
            Assert.Matches("^GET /api/Provide\\?.*&Part=&", _server.Requests[5]);
        }

        [Fact]
        public async Task FiltersRequestFailing_WithTeacherImages_StillGivesTheStoredFilters()
        {
            var dataManager = Manager(n => (404, "missing"), withStore: true);
            var given = new List<FilterModel>();

            // Every call fails with 404, so the callback gets null first and then the filters from
            // the repository.
            await dataManager.GetFiltersAsync(f => { given.Add(f); return Task.CompletedTask; }, FilterTargetTypeEnum.AllClasses, true);

            Assert.Null(given[0]);
            Assert.NotNull(given[1]);
        }

        [Fact]
        public async Task Unauthorized_WithoutRefresher_IsNotRetried()
        {
            var api = Client(n => (401, "expired"));

            Assert.False(await _service.Request(() => api.Ping()));
            // Without a refresher, a 401 ends the request after its first call.
            Assert.Equal(1, _server.Calls);
        }

        [Fact]
        public async Task BadRequest_DuplicateUserName_ShowsItsOwnMessage_WithoutRefresh()
        {
            var api = Client(n => (400, "DuplicateUserName"));

            var ok = await _service.Request(() => api.Register(new UserApiModel(), "device-token"), Refresh);

            Assert.False(ok);
            Assert.Equal(1, _server.Calls);
            // Only the unforced refresh runs, and a 400 leads to no forced one.
            Assert.Equal(new[] { false }, _refreshes);
            Assert.Equal("This username is already used", LastToast);
        }
    }
}
