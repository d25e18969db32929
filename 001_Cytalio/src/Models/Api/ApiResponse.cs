/*
 * Wraps a decoded API reply dictionary, exposing its data, status and optional error as fields and
 * its data as a JObject.
 */
using System.Collections.Generic;
using Cytalio.Interfaces;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Cytalio.Models.Api
{
	public class ApiResponse : IApiResponse
	{
		private const string API_RESPONSE_STATUS_OK = "OK";
		private const string API_RESPONSE_STATUS_ERROR = "ERROR";

		public string status;
		public string error;
		public object data;

		Dictionary<string, object> response;

		public ApiResponse(object response)
		{
			// Throws if the argument is not a string-to-object dictionary or if it lacks the data
			// or status key.
			this.response = (Dictionary<string, object>)response;

			data = this.response["data"];

			status = this.response["status"].ToString();

			// error stays null unless the key exists and its value is non-empty text.
			if (this.response.ContainsKey("error") && !string.IsNullOrEmpty(this.response["error"].ToString()))
			{
				error = this.response["error"].ToString();
			}
		}

		public JObject All()
		{
			return JHelper.GetObject(data.ToString());
		}

		public JObject One()
		{
			return JHelper.GetObject(data.ToString());
		}
	}
}
