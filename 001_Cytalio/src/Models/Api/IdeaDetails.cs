/*
 * Fetches one idea by id and turns the reply into an IdeaDetailsModel for the listener passed to
 * Find. Find stores that listener and sends a GET with the id and token. The reply's "idea" object
 * is merged over a default model, and for a guest the bookmark flag is taken from the local
 * bookmark store. The "tpl" inline blocks are then turned into IdeaDetailModel groups of
 * IdeaDetail entries, ordered by sort_index. Find must be called before any reply arrives, because
 * both result handlers call OutDataSource directly.
 */
namespace Cytalio.Models.Api
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Cytalio.Interfaces;
    using Cytalio.Models;
    using Cytalio.Models.Db;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;

    #endregion

    /// <summary>
    /// Получить данные об идее по id
    /// </summary>
    public class IdeaDetails : ApiModel, IApiModel, IApiModelDataSource
    {
        public IApiModelDataSource OutDataSource;

        public IdeaDetails()
        {
            this.Model = this;
        }

        /// <summary>
        /// Метод api
        /// </summary>
        /// <returns></returns>
        public string ApiAction()
        {
            return Config.ApiIdea;
        }

        /// <summary>
        /// Сервер
        /// </summary>
        /// <returns></returns>
        public string ApiServer()
        {
            return Config.ApiServer;
        }

        /// <summary>
        /// Получить детали об идее по id
        /// </summary>
        /// <param name="_this"></param>
        /// <param name="id"></param>
        public void Find(IApiModelDataSource _this, string id)
        {
            // Replaces any listener stored by an earlier Find on the same instance.
            this.OutDataSource = _this;
            ApiParams dataParams = new ApiParams();
            dataParams.SetMethod("GET");
            dataParams.AddGetParam("id", id);
            dataParams.AddGetParam("token", CurrentUser.Token);
            this.RequestApiWithParams(dataParams, this);
        } 

        public object GetView()
        {
            if (this.OutDataSource == null)
            {
                return null;
            }

            return this.OutDataSource.GetView();
        }

        public void ApiModelSuccessResult(object result, object modelSender, object lastResult)
        {
            object data = (result as ApiResponse).data;

            // Создаем общую модель
            IdeaDetailsModel ideaDetailsModel = new IdeaDetailsModel();

            Dictionary<string, object> dataDictionary = data as Dictionary<string, object>;
            var ideaJson = JsonConvert.SerializeObject(dataDictionary["idea"]);

            // Втавляем в нее данные из idea
            if (ideaJson != null)
            {
                // Serializes the default model to a JObject and merges the reply over it.
                // Properties the reply has overwrite the defaults, properties it lacks keep the
                // model's values, and arrays present on both sides are unioned rather than
                // replaced. The merged object is serialized again and read back as
                // IdeaDetailsModel.
                var dest = JsonConvert.DeserializeObject<JObject>(JsonConvert.SerializeObject(ideaDetailsModel));
                var source = JsonConvert.DeserializeObject<JObject>(ideaJson);
                dest.Merge(source, new JsonMergeSettings { MergeArrayHandling = MergeArrayHandling.Union });
                ideaDetailsModel = JsonConvert.DeserializeObject<IdeaDetailsModel>(JsonConvert.SerializeObject(dest));

                // Without a token, bookmarks live only in BookmarksDB, so the flag is set when the
                // idea's id is among the stored ids. It is only ever set to true here, never
                // cleared.
                if (!CurrentUser.UserActive)
                {
                    BookmarksDB bookmarksDB = new BookmarksDB();
                    List<int> bookmarksIds = bookmarksDB.GetIds();
                    foreach (int bookmarksId in bookmarksIds)
                    {
                        if (ideaDetailsModel.id == bookmarksId)
                        {
                            ideaDetailsModel.in_bookmarks = true;
                        }
                    }
                }
            }

            // Вставляем детали
            // список inline блоков
            JArray inlines = (dataDictionary["tpl"] as JObject)["inlines"] as JArray;
            // Each inline block becomes one IdeaDetailModel. Its sort_index must be integer text,
            // or Convert.ToInt32 throws.
            foreach (var inlineBlock in inlines)
            {
                IdeaDetailModel ideaDetailModel = new IdeaDetailModel();
                ideaDetailModel.sortIndex = Convert.ToInt32(inlineBlock["sort_index"].ToString());
                // список блоков
                foreach (var block in inlineBlock["vars"])
                {
                    IdeaDetail ideaDetail = new IdeaDetail();
                    ideaDetail.name = block["name"].ToString();
                    ideaDetail.type = block["type"].ToString();
                    // Overwritten on every var, so the group ends up named after its last block.
                    ideaDetailModel.name = block["name"].ToString();

                    // An object value is spread into separate entries, so {"a":1,"b":2} gives keys
                    // a and b. Any other non-null value is stored once under the block's own name.
                    var value = block["value"] as JObject;
                    if (value != null)
                    {
                        foreach (KeyValuePair<string, JToken> content in value)
                        {
                            ideaDetail.value.Add(content.Key, content.Value);
                        }
                    }
                    else
                    {
                        if (block["value"] != null)
                        {
                            ideaDetail.value.Add(block["name"].ToString(), block["value"]);
                        }
                    }

                    // An object description contributes the text of each property value in
                    // property order. A plain description contributes its single text.
                    if (block["description"] is JObject)
                    {
                        foreach (KeyValuePair<string, JToken> descriptionPart in (JObject)block["description"])
                        {
                            ideaDetail.description.Add(descriptionPart.Value.ToString());
                        }
                    }
                    else
                    {
                        if (block["description"] != null)
                        {
                            ideaDetail.description.Add(block["description"].ToString());
                        }
                    }

                    // Width and height are copied into the value entries only when both are
                    // present.
                    if (block["width"] != null && block["height"] != null)
                    {
                        ideaDetail.value.Add("width", block["width"]);
                        ideaDetail.value.Add("height", block["height"]);
                    }

                    ideaDetailModel.ideaDetails.Add(ideaDetail);
                }

                ideaDetailsModel.ideaDetailModels.Add(ideaDetailModel);
            }

            // Сортировка по sortIndex
            ideaDetailsModel.ideaDetailModels = ideaDetailsModel.ideaDetailModels.OrderBy(o => o.sortIndex).ToList();

            // OrderBy is stable, so groups with equal sort_index keep their reply order before the
            // model reaches the listener.
            this.OutDataSource.ApiModelSuccessResult(ideaDetailsModel, modelSender, lastResult);
        }

        /// <summary>
        /// Failures go to the listener unchanged.
        /// </summary>
        public void ApiModelSuccessFailed(object error, object modelSender, object lastResult)
        {
            this.OutDataSource.ApiModelSuccessFailed(error, modelSender, lastResult);
        }
    }
}
