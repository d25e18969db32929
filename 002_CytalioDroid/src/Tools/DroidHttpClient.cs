/*
 * Builds the HttpClient used for API calls around a supplied message handler and sets the exposed
 * UserAgent; each call to Client replaces the stored client with a new one.
 */
using Cytalio.Models.Api;
using Cytalio.Interfaces;
using System.Net.Http;

namespace Cytalio.Droid.Tools
{
    public class DroidHttpClient : IHttpClient
    {
        private string _userAgent = "";
        private HttpClient _httpClient;

        public string UserAgent
        {
            get => _userAgent;
            set => _userAgent = value;
        }

        public HttpClient Client(HttpMessageHandler handler)
        {
            var isDebug = false;

            _httpClient = isDebug ? new HttpClient(new LoggingHandler(handler)) : new HttpClient(handler);
            UserAgent = "cytalio.client.droid";

            return _httpClient;
        }
    }
}
