using System;
using System.Net.Http;
using System.Threading.Tasks;
using Polly;
using Polly.Retry;
using Refit;

namespace CyleRia.Core.Contracts.Services
{
    public interface IApiService
    {
        /// <summary>
        /// Make WebApi request with different authorization
        /// </summary>
        /// <typeparam name="T">Response type</typeparam>
        /// <param name="call">API Call</param>
        /// <param name="refreshToken">Function to set refresh true to API or not</param>
        /// <param name="notLog">Is API request no logging</param>
        /// <param name="attempt">Count of attemtp</param>
        Task<T> Request<T>(Func<Task<T>> call, Func<bool, Task> refreshToken = null, bool notLog = false, int attempt = 0, bool forceTokenUpdate = false);

        /// <summary>
        /// Make WebApi request with different authorization with no response
        /// </summary>
        /// <param name="call">API Call</param>
        /// <param name="refreshToken">Function to set refresh true to API or not</param>
        /// <param name="notLog">Is API request no logging</param>
        /// <param name="attempt">Count of attemtp</param>
        Task<bool> Request(Func<Task> call, Func<bool, Task> refreshToken = null, bool notLog = false, int attempt = 0, bool forceTokenUpdate = false);
    }
}
