/*
 * Checks which error text ApiModel reports for a failed request. ErrorOf swaps ApiModel's static
 * HttpClient, InternetConnection and DeviceIP for a Device that answers every request with a fixed
 * status and body. It then runs Categories.Find and waits for the failure callback. Finally it
 * restores the saved statics.
 */
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Cytalio.Interfaces;
using Cytalio.Models.Api;
using Xunit;

namespace Cytalio.Tests.Core
{
    /// <summary>
    /// ApiModel's statics are the app's too, so this runs in the app tests' collection.
    /// </summary>
    [Collection("app")]
    public class ApiErrorTests
    {
        /// <summary>
        /// One object plays all four roles. Only the failure callback records anything, so a
        /// request that succeeds leaves Failed unset and the wait runs out.
        /// </summary>
        class Device : IHttpClient, IInternetConnection, IIPAddressManager, IApiModelDataSource
        {
            public HttpStatusCode Status;
            public string Body;
            public readonly ManualResetEventSlim Failed = new ManualResetEventSlim();
            public ApiResponse Error;
            public string UserAgent { get; set; } = "test";
            public string GetIPAddress { get; set; } = "";
            /// <summary>
            /// The handler passed in is ignored; every request goes to Answer.
            /// </summary>
            public HttpClient Client(HttpMessageHandler handler) => new HttpClient(new Answer(this));
            public bool IsConnect() => true;
            public void ShowError(object model, object view) { }
            public void HideError(object model, object view) { }
            public object GetView() => null;
            public void ApiModelSuccessResult(object result, object modelSender, object lastResult) { }
            public void ApiModelSuccessFailed(object error, object modelSender, object lastResult)
            {
                Error = error as ApiResponse;
                Failed.Set();
            }
        }

        class Answer : HttpMessageHandler
        {
            readonly Device device;
            public Answer(Device device) { this.device = device; }
            /// <summary>
            /// Every request gets the same status and body, whatever its URL.
            /// </summary>
            protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken) =>
                Task.FromResult(new HttpResponseMessage(device.Status) { Content = new StringContent(device.Body) });
        }

        static string ErrorOf(HttpStatusCode status, string body)
        {
            var device = new Device { Status = status, Body = body };
            // The current statics are saved so the finally block can restore them even when the
            // wait or an assertion fails.
            IHttpClient http = ApiModel.HttpClient;
            IInternetConnection connection = ApiModel.InternetConnection;
            IIPAddressManager ip = ApiModel.DeviceIP;
            ApiModel.HttpClient = device;
            ApiModel.InternetConnection = device;
            ApiModel.DeviceIP = device;
            try
            {
                new Categories().Find(device);
                // Waits up to five seconds, and a timeout fails the test.
                Assert.True(device.Failed.Wait(5000));
                return device.Error.error;
            }
            finally
            {
                ApiModel.HttpClient = http;
                ApiModel.InternetConnection = connection;
                ApiModel.DeviceIP = ip;
            }
        }

        [Fact]
        public void ServerFailuresGiveTheGenericTextAndBodyErrorsTheirOwn()
        {
            // A 500 status gives the generic text even when its body is JSON.
            Assert.Equal(AppResources.unknown_error, ErrorOf(HttpStatusCode.InternalServerError, "{\"name\":\"ignored\"}"));
            // A 200 whose body is not JSON also gives the generic text.
            Assert.Equal(AppResources.unknown_error, ErrorOf(HttpStatusCode.OK, "not json"));
            // A body with an errorMessage has that message reported as it is.
            Assert.Equal("Нет доступа", ErrorOf(HttpStatusCode.OK, "{\"errorCode\":\"3\",\"errorMessage\":\"Нет доступа\"}"));
            // A 204 with an empty body still ends in the failure callback, but with no error text.
            Assert.Null(ErrorOf(HttpStatusCode.NoContent, ""));
        }
    }
}
