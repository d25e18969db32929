/*
 * Sends the client OS, the user token and the push token to the push-save action as GET query
 * parameters. It ignores replies and supplies no view.
 */
using Cytalio.Interfaces;

namespace Cytalio.Models.Api
{
	public class Push : ApiModel, IApiModel, IApiModelDataSource
	{
		public Push() : base() {
			Model = this;
		}

		public string ApiAction()
		{
			return Config.ApiPushSave;
		}

		public string ApiServer()
		{
			return Config.ApiServer;
		}

		public void Send(string os, string token, string pushToken)
		{
			ApiParams parameters = new ApiParams();
			parameters.SetMethod("GET");
			parameters.AddGetParam("os", os);
			parameters.AddGetParam("token", token);
			parameters.AddGetParam("push", pushToken);
			RequestApiWithParams(parameters, this);
		}

		public static void SendUserInfo(string os)
		{
			// Builds a throwaway instance that reads the token values from CurrentUser at call
			// time.
			Push p = new Push();
			p.Send(os, CurrentUser.Token, CurrentUser.PushToken);
		}

		/// <summary>
		/// Success and failure are both discarded, so callers get no confirmation.
		/// </summary>
		public void ApiModelSuccessResult(object result, object modelSender, object lastResult)
		{
			
		}

		public void ApiModelSuccessFailed(object error, object modelSender, object lastResult)
		{
			
		}

		public object GetView()
		{
			return null;
		}
	}
}
