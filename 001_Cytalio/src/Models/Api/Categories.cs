/*
 * Requests the category list with a GET call, handles the reply itself and hands the results to
 * the data source passed to Find. On success it builds CategoryDataModel items, puts a fixed entry
 * with id 0 at the front and forwards the list. Failures are forwarded unchanged.
 */
using System;
using System.Collections.Generic;
using Cytalio.Interfaces;
using Cytalio.Models.Db;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Cytalio.Models.Api
{
	public class CategoryDataModel {
		public int id { get; set; }
		public string title { get; set; }
		public string ideas { get; set; }
	}

	public class Categories : ApiModel, IApiModel, IApiModelDataSource
	{

		public IApiModelDataSource OutDataSource;
		List<CategoryDataModel> categories;

		public Categories() : base()
		{
			Model = this;
		}
		public string ApiAction()
		{
			return Config.ApiCategories;
		}

		public string ApiServer()
		{
			return Config.ApiServer;
		}

		public void Find(IApiModelDataSource _this, params string[] data)
		{
			OutDataSource = _this;
			ApiParams parameters = new ApiParams();
			parameters.SetMethod("GET");
			RequestApiWithParams(parameters, this);
		}

		public void ApiModelSuccessResult(object result, object modelSender, object lastResult)
		{
			var r = result as ApiResponse;
			categories = new List<CategoryDataModel>();
			CategoryDataModel nCat = new CategoryDataModel();
			nCat.id = 0;
			nCat.title = "Новые бизнес-идеи";
			categories.Add(nCat);
			// Throws InvalidCastException unless data is a List of string-to-object dictionaries.
			foreach (Dictionary<string, object> category in (List<Dictionary<string, object>>)r.data)
			{
				CategoryDataModel cat = new CategoryDataModel();
				// Unknown keys are skipped, and a missing key leaves id at 0 or a string at null.
				foreach (var prop in category)
				{
					if (prop.Key.Equals("id"))
					{
						// The value goes through ToInt16 before widening to int, so an id above
						// 32767 throws OverflowException.
						cat.id = Convert.ToInt16(prop.Value);
					}
					else if (prop.Key.Equals("title"))
					{
						cat.title = (string)prop.Value;
					}
					else if (prop.Key.Equals("ideas"))
					{
						cat.ideas = (string)prop.Value;
					}
				}

				categories.Add(cat);
			}
			// Forwards the typed list rather than the ApiResponse.
			OutDataSource.ApiModelSuccessResult(categories, modelSender, lastResult);
		}

		public void ApiModelSuccessFailed(object error, object modelSender, object lastResult)
		{
			OutDataSource.ApiModelSuccessFailed(error, modelSender, lastResult);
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
