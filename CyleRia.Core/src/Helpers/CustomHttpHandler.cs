/*
 * Rewrites and logs every outgoing API request before passing it to the base handler. A "&not_log"
 * marker in the address is stripped and limits the log to the part before the query; otherwise the
 * full address and the body are logged. It then adds a token: an "access_token_key" placeholder is
 * replaced by the URL-encoded private token from Settings, and an address without AccessToken gets
 * the public token as its first query parameter.
 */
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Web;

namespace CyleRia.Core.Helpers
{
    public class CustomHttpHandler : HttpClientHandler
    {
        protected override Task<HttpResponseMessage> SendAsync
            (HttpRequestMessage request, CancellationToken cancellationToken)
        {
            var uri = request.RequestUri.ToString();

            if (uri.Contains("&not_log"))
            {
                request.RequestUri = new System.Uri(request.RequestUri.AbsoluteUri.Replace("&not_log", string.Empty));

                var apiMetodIndex = uri.LastIndexOf("?", System.StringComparison.InvariantCulture);
                if (apiMetodIndex > -1)
                {
                    LogHelper.Debug(uri.Substring(0, apiMetodIndex));
                }
                else
                {
                    LogHelper.Debug(uri);
                }

            }
            else
            {
                LogHelper.Debug($"{uri} content: {request.Content?.ReadAsStringAsync().Result}");
            }

            if (request.RequestUri.AbsoluteUri.Contains("access_token_key"))
            {
                request.RequestUri = new System.Uri(request.RequestUri.AbsoluteUri.Replace("access_token_key", HttpUtility.UrlEncode(Settings.PrivateAccessToken)));
                // Returns at once, so the public token is not added to a request that already
                // carries the private one.
                return base.SendAsync(request, cancellationToken);
            }

            if (!request.RequestUri.AbsoluteUri.Contains("AccessToken"))
            {
                var firstParamIndex = request.RequestUri.AbsoluteUri.IndexOf('?');
                if (firstParamIndex > -1)
                {
                    // Inserting just after the first '?' keeps the existing parameters:
                    // "/classes?id=3" becomes "/classes?AccessToken=T&id=3".
                    request.RequestUri = new System.Uri(request.RequestUri.AbsoluteUri.Insert(firstParamIndex + 1, $"AccessToken={ConstantHelper.PublicAccessToken}&"));
                }
                else
                {
                    request.RequestUri = new System.Uri(request.RequestUri.AbsoluteUri + $"?AccessToken={ConstantHelper.PublicAccessToken}");
                }
            }

            return base.SendAsync(request, cancellationToken);
        }
    }
}
