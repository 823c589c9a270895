/*
 * Runs web API calls for the app. It checks connectivity, optionally refreshes the token, runs the
 * call under a retry policy, and turns every failure into a logged error, a user message and a
 * default result. Both Request overloads follow the same path: the generic one returns the call's
 * value or default(T), the other returns true or false. A 401 with a token refresher triggers one
 * recursive retry with a forced token update.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Polly;
using Polly.Retry;
using Refit;
using Unity.Policy;
using Acr.UserDialogs;
using Xamarin.Essentials;
using CyleRia.Core.BusinessLogic.Services;
using CyleRia.Core.Contracts.Services;
using CyleRia.Core.Helpers;

namespace CyleRia.Core.Services
{
    public class ApiService : IApiService
    {
        private readonly IConnectivityService _connectivityService;

        public ApiService(IConnectivityService connectivityService)
        {
            _connectivityService = connectivityService;
        }

        /// <summary>
        /// Failures return default(T), so for reference types null can mean either a failed call or
        /// a genuinely null response.
        /// </summary>
        public async Task<T> Request<T>(Func<Task<T>> call, Func<bool, Task> refreshToken = null, bool notLog = false, int attempt = 0, bool forceTokenUpdate = false)
        {
            try
            {
                if (!_connectivityService.IsConnected)
                {
                    ShowUserDialog("No Internet connection");
                    return default(T);
                }

                if( refreshToken != null)
                    await refreshToken(forceTokenUpdate);

                // Connection errors and 5xx API responses are retried after 0, 0.5 and 1 s, so the
                // call runs at most four times before the exception reaches the catches below.
                var result = await RetryPolicy.ExecuteAsync(call);
                if (!notLog)
                {
                    LogHelper.Debug($"{typeof(T)} {result}");
                }
                return result;
            }
            catch (TaskCanceledException e)
            {
                // HttpClient timeouts surface as TaskCanceledException and are reported as the
                // server being unavailable.
                LogHelper.Error(e);
                ShowUserDialog("Server is temporarily not available. Please try later.");
                return default(T);
            }
            catch (ApiException ex)
            {
                LogHelper.Error(ex, ex.ReasonPhrase + ": " + ex.Content + ", deviceid=" + DeviceInfoHelper.DeviceId);
                
                // attempt < 1 allows exactly one retry: the second call passes attempt 1 and
                // forceTokenUpdate true, so a repeated 401 falls through to the user message.
                if (refreshToken != null && ex.StatusCode == HttpStatusCode.Unauthorized && attempt < 1)
                {
                    attempt++;
                    return await Request(call, refreshToken, notLog, attempt, true);
                }

                ShowUserDialog(ex.ReasonPhrase + ": " + ex.Content);

                return default(T);
            }
            catch (Exception e)
            {
                LogHelper.Error(e);
                ShowUserDialog(e.Message);
                return default(T);
            }
        }


        public async Task<bool> Request(Func<Task> call, Func<bool, Task> refreshToken = null, bool notLog = false, int attempt = 0, bool forceTokenUpdate = false)
        {
            try
            {
                if (!_connectivityService.IsConnected)
                {
                    ShowUserDialog("No Internet connection");
                    return false;
                }

                if (refreshToken != null)
                    await refreshToken(forceTokenUpdate);

                await RetryPolicy.ExecuteAsync(call);
                return true;
            }
            catch (TaskCanceledException e)
            {
                LogHelper.Error(e);
                ShowUserDialog("Server is temporarily not responding.");
                return false;
            }
            catch (ApiException ex)
            {
                LogHelper.Error(ex, ex.ReasonPhrase + ": " + ex.Content);

                //to check wrong username
                if (ex.StatusCode == HttpStatusCode.BadRequest && ex.Content == "DuplicateUserName")
                {
                    // A 400 whose body is exactly DuplicateUserName gets its own message and is
                    // never retried with a refreshed token.
                    ShowUserDialog("This username is already used");
                    return false;
                }

                if (refreshToken != null && ex.StatusCode == HttpStatusCode.Unauthorized && attempt < 1)
                {
                    attempt++;
                    return await Request(call, refreshToken, notLog, attempt, true);
                }

                ShowUserDialog(ex.ReasonPhrase + ": " + ex.Content);

                return false;
            }
            catch (Exception e)
            {
                LogHelper.Error(e);
                ShowUserDialog(e.Message);
                return false;
            }
        }

        /// <summary>
        /// A new policy is built on every access. It handles HttpRequestException and ApiException
        /// with status 500 or above; 4xx responses, including 401, go straight to the catches in
        /// Request.
        /// </summary>
        private AsyncRetryPolicy RetryPolicy =>
            Policy
                .Handle<HttpRequestException>()
                .Or<ApiException>(ex => ex.StatusCode >= HttpStatusCode.InternalServerError)
                .WaitAndRetryAsync(new[]
                    {
                        TimeSpan.FromSeconds(0),
                        TimeSpan.FromSeconds(0.5),
                        TimeSpan.FromSeconds(1)
                    },
                    (ex, span) =>
                    {
                        // Logs each failed try before its wait.
                        LogHelper.Error(ex, "span time: " + span.ToString());
                    });


        /// <summary>
        /// Marshals to the main thread so it works from background continuations. Mobile devices
        /// get a modal alert, and Android TV and Fire TV get a five-second toast; any other device
        /// type shows nothing.
        /// </summary>
        private void ShowUserDialog(string message)
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                switch (IOContainer.TypeOfDevice)
                {
                    case ConstantHelper.TypeOfDevice.Mobile:
                    {
                        UserDialogs.Instance.Alert(message);
                        break;
                    }
                    case ConstantHelper.TypeOfDevice.AndroidTV:
                    case ConstantHelper.TypeOfDevice.FireTV:
                    {
                        UserDialogs.Instance.Toast(message, TimeSpan.FromSeconds(5));
                        break;
                    }
                }
            });
        }
    }
}
