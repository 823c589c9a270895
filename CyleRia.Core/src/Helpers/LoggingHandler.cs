/*
 * Wraps an inner handler in the delegating handler chain and passes every request through it.
 * SendAsync awaits the inner handler and returns its response as is, adding no logging or changes
 * of its own, so placing it in a pipeline alters no request or response.
 */
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace CyleRia.Core.Helpers
{
    public class LoggingHandler : DelegatingHandler
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LoggingHandler"/> class.
        /// </summary>
        /// <param name="innerHandler">The inner handler.</param>
        public LoggingHandler(HttpMessageHandler innerHandler) : base(innerHandler)
        {
        }

        /// <summary>
        /// Sends an HTTP request to the inner handler to send to the server as an asynchronous operation.
        /// </summary>
        /// <param name="request">The HTTP request message to send to the server.</param>
        /// <param name="cancellationToken">A cancellation token to cancel operation.</param>
        /// <returns>Returns <see cref="T:System.Threading.Tasks.Task`1" />.</returns>
        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            // The caller's cancellation token is passed on, so cancelling aborts the inner send.
            var httpResponseMessage = await base.SendAsync(request, cancellationToken);

            return httpResponseMessage;
        }
    }
}
