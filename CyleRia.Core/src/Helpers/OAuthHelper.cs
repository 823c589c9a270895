/*
 * Signs outgoing HTTP requests with OAuth 1.0 HMAC-SHA1 using a token pair and consumer key pair
 * given at construction. AddOAuthHeader collects the oauth parameters and any query parameters,
 * builds the signature base string, signs it with the combined secrets, and adds an Authorization
 * header carrying the oauth parameters and signature.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;

namespace CyleRia.Core.Helpers
{
    public class OAuthHelper
    {
        private static Random random = new Random();

        private readonly string _token;
        private readonly string _secretToken;
        private readonly string _consumerKey;
        private readonly string _consumerKeySecret;

        public OAuthHelper(string token, string secretToken, string consumerKey, string consumerKeySecret)
        {
            _token = token;
            _secretToken = secretToken;
            _consumerKey = consumerKey;
            _consumerKeySecret = consumerKeySecret;
        }

        public HttpRequestMessage AddOAuthHeader(HttpRequestMessage req)
        {
            // A SortedDictionary keeps keys in ordinal order, which is the order both the base
            // string and the header use.
            var oauthParams = new SortedDictionary<string, string>() {
         { "oauth_consumer_key", _consumerKey },
         { "oauth_nonce", random.Next(123400, 9999999).ToString()},
         { "oauth_signature_method", "HMAC-SHA1" },
         { "oauth_timestamp", GenerateTimeStamp() },
         { "oauth_token", _token},
         { "oauth_version", "1.0"}
             };

            // A copy, so query parameters join the signed string but never the header. A query key
            // equal to an oauth_ key makes Add throw ArgumentException.
            var signatureParams = new SortedDictionary<string, string>(oauthParams);
            if (!string.IsNullOrEmpty(req.RequestUri.Query))
            {
                var queryParams = ParseParams(req.RequestUri.Query.TrimStart('?'));
                foreach (var kvp in queryParams)
                    signatureParams.Add(kvp.Key, kvp.Value);
            }
            var basestringParam = "";
            foreach (var kvp in signatureParams)
                basestringParam += kvp.Key + "=" + kvp.Value + "&";

            // Base string is METHOD&encoded-URL-without-query&encoded-params, where the trailing
            // '&' of the params is cut. The key=value pairs are joined as they appear in the URL
            // and then encoded once as a whole.
            var basestring = req.Method + "&" + WebUtility.UrlEncode(req.RequestUri.OriginalString.Split('?')[0]) + "&" + WebUtility.UrlEncode(basestringParam.Substring(0, basestringParam.LastIndexOf('&')));

            var signature = GenerateSignature(basestring);
            var header = GenerateHeader(oauthParams, WebUtility.UrlEncode(signature));
            req.Headers.Add("Authorization", header);
            return req;
        }

        private string GenerateSignature(string basestring)
        {
            // The signing key joins the consumer secret and the token secret with '&'.
            var key = _consumerKeySecret + "&" + _secretToken;
            var crypto = new HMACSHA1() { Key = Encoding.UTF8.GetBytes(key) };
            crypto.ComputeHash(Encoding.UTF8.GetBytes(basestring));
            return Convert.ToBase64String(crypto.Hash);
        }

        private string GenerateHeader(IDictionary<string, string> oauthParams, string signature)
        {
            var headerVal = "OAuth ";
            foreach (var kvp in oauthParams)
            {
                headerVal += string.Format("{0}=\"{1}\", ", kvp.Key, kvp.Value);
            }
            headerVal += string.Format("oauth_signature=\"{0}\"", signature);
            return headerVal;
        }

        /// <summary>
        /// Splits "a=1&amp;b=2" into pairs; a piece without exactly one '=' is dropped, and a
        /// repeated key makes Add throw.
        /// </summary>
        private Dictionary<string, string> ParseParams(string paramstring)
        {
            var p = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(paramstring))
            {
                var ps = paramstring.Split('&');
                foreach (var s in ps)
                {
                    var kvp = s.Split('=');
                    if (kvp.Length == 2)
                        p.Add(kvp[0], kvp[1]);
                }
            }
            return p;
        }

        /// <summary>
        /// Whole seconds since the Unix epoch in UTC; Convert.ToInt64 rounds the fractional seconds
        /// to the nearest value.
        /// </summary>
        private string GenerateTimeStamp()
        {
            var ts = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
            return Convert.ToInt64(ts.TotalSeconds).ToString();
        }
    }
}
