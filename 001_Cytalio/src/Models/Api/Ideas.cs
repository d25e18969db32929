/*
 * Loads ideas either for a category page or from the rating, collects them in one list on the
 * instance and hands the whole list to the listener after each reply. Each Find call first sets
 * selectIdeas, which decides what ApiAction returns, and stores the listener. A list reply is
 * deserialized, marked with local bookmarks for a guest, appended, and re-spaced with ad
 * placeholders when Ads.ShowAds is on. A dictionary reply with error "not_found" marks the end of
 * loading; any other dictionary is reported as a failure.
 */
namespace Cytalio.Models.Api
{
    #region Using Directives

    using System.Collections.Generic;
    using System.Linq;

    using Cytalio.Interfaces;
    using Cytalio.Models.Db;

    using Newtonsoft.Json;

    #endregion

    /// <summary>
    /// Идеи, по категории или из рейтинга
    /// </summary>
    public class Ideas : ApiModel, IApiModel, IApiModelDataSource
    {
        /// <summary>
        /// Becomes true on a "not_found" reply and false again whenever a page of ideas arrives, so
        /// callers can stop paging.
        /// </summary>
        public bool isLoadingEnd;
        public IApiModelDataSource OutDataSource;
        private SelectIdeas selectIdeas;
        /// <summary>
        /// Created only when null and never cleared here, so pages from successive calls on one
        /// instance, category and rating alike, accumulate.
        /// </summary>
        private List<IdeaDataModel> _ideaDataModel;

        public Ideas()
        {
            this.Model = this;
        }

        /// <summary>
        /// Метод api
        /// </summary>
        /// <returns></returns>
        public string ApiAction()
        {
            string api = null;
            switch (this.selectIdeas)
            {
                case SelectIdeas.Category:
                    api = Config.ApiCategory;
                    break;
                case SelectIdeas.Rating:
                    api = Config.ApiRating;
                    break;
            }
            return api;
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
        /// Получить идеи по категории
        /// </summary>
        /// <param name="_this"></param>
        /// <param name="id">категория</param>
        /// <param name="page">номер страницы</param>
        public void FindIdeasCategory(IApiModelDataSource _this, string id, string page)
        {
            this.selectIdeas = SelectIdeas.Category;
            this.OutDataSource = _this;
            ApiParams dataParams = new ApiParams();
            dataParams.SetMethod("GET");
            dataParams.AddGetParam("catId", id);
            // The page number travels under "id" and the category under "catId".
            dataParams.AddGetParam("id", page);
            dataParams.AddGetParam("token", CurrentUser.Token);
            this.RequestApiWithParams(dataParams, this);
        }

        /// <summary>
        /// Получить идеи из рейтинга
        /// </summary>
        /// <param name="_this"></param>
        /// <param name="time">time_day, time_week, time_month, time_all</param>
        public void FindIdeasRating(IApiModelDataSource _this, string time)
        {
            this.selectIdeas = SelectIdeas.Rating;
            this.OutDataSource = _this;
            ApiParams dataParams = new ApiParams();
            dataParams.SetMethod("GET");
            dataParams.AddGetParam("time", time);
            dataParams.AddGetParam("token", CurrentUser.Token);
            this.RequestApiWithParams(dataParams, this);
        }

        /// <summary>
        /// Добавляем идею в модель и  проверяем в закладках ли она, и добавляем рекламу
        /// </summary>
        /// <param name="data"></param>
        private void AddIdea(IList<IdeaDataModel> data)
        {
            if (this._ideaDataModel == null)
            {
                this._ideaDataModel = new List<IdeaDataModel>();
            }

            // Only the incoming page is checked against the stored ids. The cast works because
            // Json.NET builds a List for an IList target.
            if (!CurrentUser.UserActive)
            {
                BookmarksDB bookmarksDB = new BookmarksDB();
                List<int> bookmarksIds = bookmarksDB.GetIds();
                foreach (int id in bookmarksIds)
                {
                    var currentIdeaDataModel = ((List<IdeaDataModel>)data).Find(x => x.id == id);
                    if (currentIdeaDataModel != null)
                    {
                        currentIdeaDataModel.in_bookmarks = true;
                    }
                    
                }
            }

            this._ideaDataModel.AddRange(data);

            // AddAds rebuilds the whole list, not just the new page.
            if (Ads.ShowAds)
            {
                this.AddAds();
            }
        }

        /// <summary>
        /// Drops every id 0 entry, which includes earlier placeholders, and then reinserts ads, so
        /// repeated calls do not stack them. The count includes ads already added: at count 10 one
        /// goes in after the 10th idea, then at counts 40, 60 and 80, which is after the 39th, 58th
        /// and 77th ideas.
        /// </summary>
        private void AddAds()
        {
            // Добавляем рекламу
            List<IdeaDataModel> ideasWithAds = new List<IdeaDataModel>();
            foreach (IdeaDataModel ideaDataModel in this._ideaDataModel)
            {
                if (ideaDataModel.id != 0)
                {
                    ideasWithAds.Add(ideaDataModel);

                    if ((ideasWithAds.Count % 10 == 0 && ideasWithAds.Count <= 10) || ((ideasWithAds.Count % 20 == 0 && ideasWithAds.Count > 25)))
                    {
                        IdeaDataModel ad = new IdeaDataModel { id = 0 };
                        ideasWithAds.Add(ad);
                    }
                }
            }

            this._ideaDataModel = ideasWithAds;
        }

        public void ApiModelSuccessResult(object result, object modelSender, object lastResult)
        {
            object data = (result as ApiResponse).data;
            string dataJsonString = JsonConvert.SerializeObject(data);
            // For "not_found" the method falls through and sends the unchanged list. Any other
            // error, or a dictionary with no error key, goes to the listener as a failure.
            if (data is Dictionary<string, object>)
            {
                Dictionary<string, object> dictionary = (Dictionary<string, object>)data;
                if (dictionary.ContainsKey("error"))
                {
                    if (dictionary["error"].ToString() == "not_found")
                    {
                        this.isLoadingEnd = true;
                    }
                    else
                    {
                        this.OutDataSource.ApiModelSuccessFailed(dictionary, modelSender, lastResult);
                        return;
                    }
                }
                else
                {
                    this.OutDataSource.ApiModelSuccessFailed(dictionary, modelSender, lastResult);
                    return;
                }
            }
            else if (dataJsonString != null)
            {
                // Any reply that is not a dictionary is read as a list of ideas.
                IList<IdeaDataModel> ideaData = JsonConvert.DeserializeObject<IList<IdeaDataModel>>(dataJsonString);
                this.AddIdea(ideaData);
                this.isLoadingEnd = false;
            }
            // Sends the whole accumulated list. It is null if the first reply on this instance was
            // "not_found", because only AddIdea creates the list.
            this.OutDataSource.ApiModelSuccessResult(this._ideaDataModel, modelSender, lastResult);
        }

        public void ApiModelSuccessFailed(object error, object modelSender, object lastResult)
        {
            this.OutDataSource.ApiModelSuccessFailed(error, modelSender, lastResult);
        }

        public object GetView()
        {
            // Null until a Find call has set a listener.
            return this.OutDataSource?.GetView();
        }
    }
}
