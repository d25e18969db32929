/*
 * Sends one HTTP request per call to a JSON API and hands the parsed answer to a data-source
 * object through its success or failure callback. RequestApiWithParams checks connectivity, awaits
 * _Response, and chooses the callback from the returned status. _Response shows the loading
 * indicators, sends the request with the method named by the parameters, and folds the body, the
 * status and any error text into an ApiResponse. A static queue shared by all instances counts
 * pending requests that show a preloader, so the indicators are shown by the first such request
 * and hidden after the last.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Cytalio.Helpers;
using Cytalio.Interfaces;
using Cytalio.Tools;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using YandexMetricaPCL;

namespace Cytalio.Models.Api
{
    public class ApiModel
    {
        /// <summary>
        /// These statics are shared by every instance and must be assigned before any request,
        /// since both request methods use them without null checks.
        /// </summary>
        public static BaseDb Db;
        public static IApiUI Ui;
        public static IIPAddressManager DeviceIP;
        public static IInternetConnection InternetConnection;
        public static IHttpClient HttpClient;
        public static IServices Services;

        public bool NeedApiHeaders = true;
        public bool IsNeedConnectionCheck = true;
        public bool UseLocalModel;
        public bool IsWillPreloaderShow;
        public bool IsWillErrorShow;
        public bool IsWillProgressBarShow;

        private readonly CancelThreads _cancelThreads = CancelThreads.Instance;
        public string ErrorMessage = "Пожалуйста, повторите попытку снова или попробуйте чуть позже";
        protected IApiModel Model;

        private string _server;
        private string _action;
        private ApiParams _parameters;
        private HttpResponseMessage _responseMessage;
        private HttpClient _httpClient;
        private ApiResponse _apiResponse;
        private IApiModelDataSource _modelData;
        private IApiModelDataSource _modelLocal;

        /// <summary>
        /// Holds one placeholder entry per pending preloader request across all instances. It is
        /// created lazily on the first _Response call.
        /// </summary>
        private static ConcurrentQueue<object> _queue;
        private object _queueRes = "";

        /// <summary>
        /// A subclass must set Model before calling this, because the action and server come from
        /// it. The method is async void, so a caller cannot await it and gets results only through
        /// the data source's ApiModelSuccessResult or ApiModelSuccessFailed callbacks.
        /// </summary>
        protected async void RequestApiWithParams(ApiParams parameters, IApiModelDataSource model)
        {
            _modelData = model;
            // Without a connection, only the connection error view is shown: nothing is sent, no
            // callback runs and the queue is untouched.
            if (InternetConnection.IsConnect())
            {
                _parameters = parameters;
                _action = Model.ApiAction();
                _server = Model.ApiServer();
                ApiResponse res;
                try
                {
                    res = await _Response(_action, _parameters).ConfigureAwait(false);
                }
                catch (Exception)
                {
                    // A transport failure or a cancellation ends up as a null answer.
                    res = null;
                }
                if (res != null)
                {
                    // The status comes from the HttpStatusCode stored by _Response and is compared
                    // with the name of OK. For example, a 200 whose body carries a non-zero
                    // errorCode was already turned into Conflict and takes the else branch.
                    if (res.status == HttpStatusCode.OK.ToString())
                    {
                        try
                        {
                            // With UseLocalModel the result goes to _modelLocal, but error views
                            // are still tied to model.
                            if (UseLocalModel)
                            {
                                _HideError(this, model);
                                _modelLocal.ApiModelSuccessResult(res, Model, _modelLocal);
                            }
                            else
                            {
                                _HideError(this, model);
                                model.ApiModelSuccessResult(res, Model, model);
                            }
                        }
                        catch (Exception ex)
                        {
                            // An exception thrown by the success callback is reported together
                            // with the request and the answer. Only the header names go into the
                            // report, not their values.
                            var requestHeaders = _responseMessage?.RequestMessage?.Headers;
                            var request = string.Format("URL:{0}\nHeaders:\n{1}\nPOST:\n{2}", _responseMessage?.RequestMessage?.RequestUri,
                                requestHeaders != null ? string.Join(", ", requestHeaders.Select(h => h.Key)) : null,
                                JsonConvert.SerializeObject(parameters?.PostData()));
                            // For a Comments model, the currently loaded comment list is added to
                            // the report.
                            var text = string.Format("{0}:\nRequest:\n{1}\n Response:\n{2}\nList:\n{3}", Model.GetType().Name, request,
                                JsonConvert.SerializeObject(res.data),
                                Model is Comments ? JsonConvert.SerializeObject((Model as Comments).CurrentCommentsData.comments) : "");
                            YandexMetrica.Implementation.ReportError(text, ex);
                            // The callback then receives this fixed text instead of the
                            // ApiResponse, so a failure handler may be given either a string or a
                            // response.
                            var error = "ApiError";
                            if (UseLocalModel)
                            {
                                _modelLocal.ApiModelSuccessFailed(error, Model, _modelLocal);
                                _ShowError(this, model);
                            }
                            else
                            {
                                model.ApiModelSuccessFailed(error, Model, model);
                                _ShowError(this, model);
                            }
                        }
                    }
                    else
                    {
                        if (UseLocalModel)
                        {
                            _modelLocal.ApiModelSuccessFailed(res, Model, _modelLocal);
                            _ShowError(this, model);
                        }
                        else
                        {
                            model.ApiModelSuccessFailed(res, Model, model);
                            _ShowError(this, model);
                        }
                    }
                }
                else
                {
                    // A null answer, from a thrown send or a cancellation, goes to the same
                    // failure callback, with null as the argument.
                    if (UseLocalModel)
                    {
                        _modelLocal.ApiModelSuccessFailed(res, Model, _modelLocal);
                        _ShowError(this, model);
                    }
                    else
                    {
                        model.ApiModelSuccessFailed(res, Model, model);
                        _ShowError(this, model);
                    }
                }
                // Every answer, a null one too, takes back the count its request added. Indicators
                // are hidden only when no counted requests remain, so overlapping requests keep
                // them visible until the last one finishes.
                if (IsWillPreloaderShow)
                    _queue.TryDequeue(out _queueRes);
                // Worked case: request A with a preloader raises the count to 1 and shows the
                // indicators; B starts, sees 1, shows nothing, and raises the count to 2. A's
                // answer brings it to 1, so nothing is hidden; B's brings it to 0 and hides them.
                if (_queue.Count == 0)
                {
                    if (UseLocalModel)
                    {
                        _HidePreloader(this, _modelLocal);
                        _HideProgressBar(this, _modelLocal);
                    }
                    else
                    {
                        _HidePreloader(this, model);
                        _HideProgressBar(this, model);
                    }
                }
            }
            else
            {
                InternetConnection.ShowError(this, _modelData);
            }
        }

        /// <summary>
        /// Returns an ApiResponse whose data map always has "data" and "status", and "error" when
        /// the request failed. Errors from the send itself are not caught here and pass to the
        /// caller.
        /// </summary>
        private async Task<ApiResponse> _Response(string query, ApiParams parameters)
        {
            Dictionary<string, object> data = new Dictionary<string, object>();
            if (_queue == null) _queue = new ConcurrentQueue<object>();
            // The indicators are shown only when no counted request is pending, so a request made
            // while another is running does not show them again.
            if (_queue.Count == 0)
            {
                if (UseLocalModel)
                {
                    _ShowPreloader(this, _modelLocal);
                    _ShowProgressBar(this, _modelLocal);
                }
                else
                {
                    _ShowPreloader(this, _modelData);
                    _ShowProgressBar(this, _modelData);
                }
            }
            // Only requests that show a preloader are counted in the shared queue, from the start,
            // so a request made meanwhile sees it pending. Each one is dequeued once its answer
            // has been handled.
            if (IsWillPreloaderShow)
                _queue.Enqueue(data);

            // A new handler and client are made for every request and stored in _httpClient, so
            // the last request started owns that field.
            var handler = new HttpClientHandler()
            {
                ClientCertificateOptions = ClientCertificateOption.Automatic,
                PreAuthenticate = true
            };
            _httpClient = HttpClient.Client(handler);
            _httpClient.BaseAddress = new Uri(_server);
            _httpClient.DefaultRequestHeaders.Accept.Clear();
            // When NeedApiHeaders is false, no Accept, device or token headers are added and the
            // parameters' headers are ignored.
            if (NeedApiHeaders)
            {
                var headers = parameters.HeadersData();
                if (headers != null)
                {
                    foreach (var pair in headers)
                    {
                        _httpClient.DefaultRequestHeaders.Add(pair.Key, pair.Value);
                    }
                }
                _httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                _httpClient.DefaultRequestHeaders.Add("language","ru_RU");
                _httpClient.DefaultRequestHeaders.Add("timezone", "Europe/Moscow");
                _httpClient.DefaultRequestHeaders.Add("x-user-agent", HttpClient.UserAgent);
                _httpClient.DefaultRequestHeaders.Add("x-user-ip", DeviceIP.GetIPAddress);
                // An "app-token" supplied by the parameters' headers takes precedence, and the
                // configured token is used only when none was given.
                if (!_httpClient.DefaultRequestHeaders.Contains("app-token"))
                    _httpClient.DefaultRequestHeaders.Add("app-token", Config.ApiServerAppToken);
            }
            // Only the exact strings POST, PUT and DELETE pick those verbs; any other value, null
            // included, sends a GET. Every verb builds its URL from the action and GetData through
            // UrlFormatter.FormatGet.
            var method = parameters.GetMethod();
            switch (method)
            {
                case "POST":
                    // Each send uses the token from _cancelThreads, so Cancel aborts it and the
                    // resulting exception reaches RequestApiWithParams.
                    _responseMessage = await _httpClient.PostAsJsonAsync(UrlFormatter.FormatGet(query, parameters.GetData()), parameters.PostData(), _cancelThreads.GetCancelToken().Token);
                    break;
                case "PUT":
                    _responseMessage = await _httpClient.PutAsJsonAsync(UrlFormatter.FormatGet(query, parameters.GetData()), parameters.PostData(), _cancelThreads.GetCancelToken().Token);
                    break;
                case "DELETE":
                    _responseMessage = await _httpClient.DeleteAsync(UrlFormatter.FormatGet(query, parameters.GetData()), _cancelThreads.GetCancelToken().Token);
                    break;
                default:
                    _responseMessage = await _httpClient.GetAsync(UrlFormatter.FormatGet(query, parameters.GetData()), _cancelThreads.GetCancelToken().Token);
                    break;
            }
            // Blocks the calling thread until the body is read. An empty body, such as a 204's,
            // gives a null response.
            var read = _responseMessage.Content.ReadAsStringAsync().Result;
            try
            {
                // A body that starts with '[' is parsed as a list of objects; any other body is
                // parsed as one object.
                dynamic response = (read.Length > 0 && read[0] == '[') ? await Task.Run(() =>
                {
                    return JsonConvert.DeserializeObject<List<Dictionary<string, object>>>(read);
                }) : await Task.Run(() =>
                {
                    return JsonConvert.DeserializeObject<Dictionary<string, object>>(read);
                });

                // A non-zero errorCode or ErrorCode turns even an HTTP 200 into Conflict, so the
                // answer follows the error path. A code that is not an integer makes int.Parse
                // throw, which leads to the catch below.
                if (response is Dictionary<string, object>)
                {
                    if (response.ContainsKey("errorCode") && int.Parse((response as Dictionary<string, object>)["errorCode"].ToString()) != 0 ||
                        response.ContainsKey("ErrorCode") && int.Parse((response as Dictionary<string, object>)["ErrorCode"].ToString()) != 0)
                        _responseMessage.StatusCode = HttpStatusCode.Conflict;
                }

                if (_responseMessage.IsSuccessStatusCode)
                {
                    // {"data":{"id":1}} is unwrapped to {"id":1}, while a list, or an object
                    // without "data", is stored whole under "data".
                    if (response is Dictionary<string, object> && response.ContainsKey("data"))
                    {
                        data.Add("data", response["data"]);
                    }
                    else
                    {
                        data.Add("data", response);
                    }
                }
                else
                {
                    string errorMessage = "";
                    // For these three statuses a generic message is used whatever the body holds.
                    if (_responseMessage.StatusCode == HttpStatusCode.BadGateway
                        || _responseMessage.StatusCode == HttpStatusCode.BadRequest
                        || _responseMessage.StatusCode == HttpStatusCode.InternalServerError)
                    {
                        errorMessage = AppResources.unknown_error;
                    }
                    else if (response is Dictionary<string, object>)
                    {
                        // Newtonsoft stores nested JSON arrays in the dictionary as JArray, so
                        // "errors" and "meta" are read as JArray, and the first element of either
                        // becomes the message. The "errors" array is preferred.
                        if (response.ContainsKey("data"))
                        {
                            JArray errors = (response as Dictionary<string, object>).ContainsKey("errors")
                                ? (response as Dictionary<string, object>)["errors"] as JArray : null;
                            if (errors != null && errors.Count > 0)
                            {
                                errorMessage = errors[0].ToString();
                            }
                            else
                            {
                                JArray child = (response as Dictionary<string, object>).ContainsKey("meta")
                                    ? (response as Dictionary<string, object>)["meta"] as JArray : null;
                                if (child != null)
                                    errorMessage = child[0].ToString();
                            }
                        }
                        else if (response.ContainsKey("name"))
                        {
                            // Worked case: {"errorCode":5,"errorMessage":"x"} with HTTP 200
                            // becomes Conflict, has neither "data" nor "name", and so gives the
                            // message "x".
                            errorMessage = response["name"];
                        }
                        else if (response.ContainsKey("errorCode"))
                        {
                            errorMessage = response["errorMessage"];
                        }
                        else if (response.ContainsKey("ErrorCode"))
                        {
                            errorMessage = response["ErrorMessage"];
                        }
                    }
                    data.Add("data", null);
                    data.Add("error", errorMessage);
                }
            }
            catch (Exception)
            {
                // Any failure while parsing or reading the body is reported as a 500 with the
                // generic message, whatever the server actually returned.
                _responseMessage.StatusCode = HttpStatusCode.InternalServerError;
                data.Add("data", null);
                data.Add("error", AppResources.unknown_error);
            }

            data.Add("status", _responseMessage.StatusCode);

            _apiResponse = new ApiResponse(data);

            return _apiResponse;
        }

        /// <summary>
        /// Cancels through the token source that the sends read from _cancelThreads.
        /// </summary>
        public void Cancel()
        {
            _cancelThreads.Cancel();
        }

        /// <summary>
        /// Each show and hide helper below calls the static Ui only when its own flag is set, so a
        /// request can use any mix of preloader, progress bar and error view.
        /// </summary>
        private void _ShowPreloader(object model, object view)
        {
            if (IsWillPreloaderShow)
            {
                Ui.ShowPreloader(model, view);
            }
        }

        private void _HidePreloader(object model, object view)
        {
            if (IsWillPreloaderShow)
            {
                Ui.HidePreloader(model, view);
            }
        }

        private void _ShowError(object model, object view)
        {
            if (IsWillErrorShow)
            {
                Ui.ShowError(model, view);
            }
        }

        private void _HideError(object model, object view)
        {
            if (IsWillErrorShow)
            {
                Ui.HideError(model, view);
            }
        }

        private void _ShowProgressBar(object model, object view)
        {
            if (IsWillProgressBarShow)
            {
                Ui.ShowProgressBar(model, view);
            }
        }

        private void _HideProgressBar(object model, object view)
        {
            if (IsWillProgressBarShow)
            {
                Ui.HideProgressBar(model, view);
            }
        }
    }
}
