using System.Diagnostics;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Cytalio.Droid.Tools
{
    /// <summary>
    /// Writes each request and its response to the debug output, then hands them on unchanged.
    /// </summary>
    public class LoggingHandler : DelegatingHandler
    {
        public LoggingHandler(HttpMessageHandler innerHandler) : base(innerHandler)
        {
        }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            Debug.WriteLine("Request: " + request);
            var response = await base.SendAsync(request, cancellationToken);
            Debug.WriteLine("Response: " + response);
            return response;
        }
    }
}
