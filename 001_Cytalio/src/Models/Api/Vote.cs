/*
 * Sends a like or a dislike for an idea id with the current user's token and picks the API action
 * from the stored votes value. Like and Dislike return false without making a request when no
 * token is held. A reply carrying a not_login error deletes the stored user and is reported as a
 * failure. Any other result passes to OutDataSource when it is set.
 */
using System.Collections.Generic;
using Cytalio.Interfaces;
using Cytalio.Models.Db;
using Newtonsoft.Json.Linq;

namespace Cytalio.Models.Api
{
	public enum Votes { Like, Dislike, Null}
	public class Vote : ApiModel, IApiModel, IApiModelDataSource
	{
		public IApiModelDataSource OutDataSource { get;set; }
		public Votes votes { get; set; }
		public Vote() : base()
		{
			Model = this;
		}
		public string ApiAction()
		{
			// Null and the default case yield a null action. Like and Dislike set votes before the
			// request so the action matches.
			switch (votes)
			{
				case Votes.Like:
					return Config.ApiLike;
				case Votes.Dislike:
					return Config.ApiDislike;
				default:
					return null;
			}
		}

		public string ApiServer()
		{
			return Config.ApiServer;
		}

		public bool Like(int idea_id)
		{
			string token = CurrentUser.Token;
			if (token == null)
			{
				return false;
			}
			votes = Votes.Like;
			ApiParams parameters = new ApiParams();
			parameters.SetMethod("GET");
			parameters.AddGetParam("token", token);
			parameters.AddGetParam("id", idea_id.ToString());
			RequestApiWithParams(parameters, this);
			return true;
		}

		public bool Dislike(int idea_id)
		{
			string token = CurrentUser.Token;
			if (token == null)
			{
				return false;
			}
			votes = Votes.Dislike;
			ApiParams parameters = new ApiParams();
			parameters.SetMethod("GET");
			parameters.AddGetParam("token", token);
			parameters.AddGetParam("id", idea_id.ToString());
			RequestApiWithParams(parameters, this);
			return true;
		}

		public void ApiModelSuccessResult(object result, object modelSender, object lastResult)
		{
			// The as casts give null on a mismatch, so a result that is not an ApiResponse, or
			// data that is not a dictionary, throws on the next line.
			Dictionary<string, object> dictionary = (result as ApiResponse).data as Dictionary<string, object>;
			if (dictionary.ContainsKey("error") && dictionary["error"].ToString() == "not_login")
			{
				UserDB.DeleteUser();
				if (OutDataSource != null)
				{
					OutDataSource.ApiModelSuccessFailed("not_login", modelSender, lastResult);
				}

				// Returns here so a rejected session is not also reported as a success.
				return;
			}

			if (OutDataSource != null)
			{
				OutDataSource.ApiModelSuccessResult(result, modelSender, lastResult);
			}
		}

		public void ApiModelSuccessFailed(object error, object modelSender, object lastResult)
		{
			if (OutDataSource != null)
			{
				OutDataSource.ApiModelSuccessFailed(error, modelSender, lastResult);
			}
		}

		public object GetView()
		{
			if (OutDataSource == null)
			{
				return null;
			}
			return OutDataSource.GetView();
		}
	}
}
