/*
 * Manages the user's bookmarks, on the server when the user is signed in and in the local
 * BookmarksDB table otherwise. Each public call records the caller in OutDataSource and the
 * request kind in _bookmarksType, then either answers at once from the local table or sends a
 * request. ApiAction and ApiServer read _bookmarksType to choose the endpoint, and
 * ApiModelSuccessResult reads it again to shape the response before forwarding it to the caller.
 * Because that state is per instance, a second call before the first response arrives replaces the
 * caller and kind the first response is handled with.
 */
using System.Collections.Generic;
using Cytalio.Interfaces;
using Cytalio.Models.Db;
using Newtonsoft.Json;

namespace Cytalio.Models.Api
{
    public class Bookmarks : ApiModel, IApiModel, IApiModelDataSource
    {
        /// <summary>
        /// Its constructor ensures the local table exists; it stores and reads bookmark ids while
        /// the user is signed out.
        /// </summary>
        readonly BookmarksDB _bookmarksDB;

        /// <summary>
        /// Result strings passed to the caller: Successfully after a server add or delete,
        /// SuccessfullyDB when the change was made only locally.
        /// </summary>
        const string Successfully = "successfully";
        const string SuccessfullyDB = "successfullyDB";
        private enum BookmarksType
        {
            add,
            delete,
            getForUser,
            getForId,
        };

        private BookmarksType _bookmarksType;

        private IApiModelDataSource OutDataSource;

        public Bookmarks()
        {
            this.Model = this;
            _bookmarksDB = new BookmarksDB();
        }

        /// <summary>
        /// Endpoint path for the pending request, chosen from _bookmarksType, which must be set
        /// before the request is sent; an unlisted kind falls back to the ids list.
        /// </summary>
        public string ApiAction()
        {
            switch (_bookmarksType)
            {
                case BookmarksType.add:
                    return Config.ApiAddBookmark;
                case BookmarksType.delete:
                    return Config.ApiDeleteBookmark;
                case BookmarksType.getForUser:
                    return Config.ApiUserBookmark;
                case BookmarksType.getForId:
                    return Config.ApiIdeasForId;
                default:
                    return Config.ApiIdeasForId;
            }
        }

        /// <summary>
        /// Add, delete and the signed-in list go to ApiServerNew; the id lookup used while signed
        /// out goes to ApiServer.
        /// </summary>
        public string ApiServer()
        {
            switch (_bookmarksType)
            {
                case BookmarksType.add:
                case BookmarksType.delete:
                case BookmarksType.getForUser:
                    return Config.ApiServerNew;

                case BookmarksType.getForId:
                    return Config.ApiServer;
            }

            return Config.ApiServer;
        }

        /// <summary>
        /// Signed out, the id is upserted into the local table and the caller gets SuccessfullyDB
        /// with no server call; signed in, a POST with the id and the auth-token header is sent and
        /// the result arrives through ApiModelSuccessResult.
        /// </summary>
        public void Add(IApiModelDataSource _this, int id)
        {
            OutDataSource = _this;

            if (!CurrentUser.UserActive)
            {
                _bookmarksDB.Add(id);
                OutDataSource.ApiModelSuccessResult(Bookmarks.SuccessfullyDB, this, null);
                return;
            }

            this._bookmarksType = BookmarksType.add;
            var apiParams = new ApiParams();
            apiParams.SetMethod("POST");
            apiParams.AddPostParam("id", id.ToString());
            apiParams.AddHeaderParam("auth-token", CurrentUser.Token);
            base.RequestApiWithParams(apiParams, this);
        }

        /// <summary>
        /// Mirrors Add, removing the local row through the static BookmarksDB.Delete when signed
        /// out.
        /// </summary>
        public void Delete(IApiModelDataSource _this, int id)
        {
            OutDataSource = _this;

            if (!CurrentUser.UserActive)
            {
                BookmarksDB.Delete(id);
                OutDataSource.ApiModelSuccessResult(Bookmarks.SuccessfullyDB, this, null);
                return;
            }

            this._bookmarksType = BookmarksType.delete;
            var apiParams = new ApiParams();
            apiParams.SetMethod("POST");
            apiParams.AddPostParam("id", id.ToString());
            apiParams.AddHeaderParam("auth-token", CurrentUser.Token);
            base.RequestApiWithParams(apiParams, this);
        }

        /// <summary>
        /// Signed out, the list is built by asking the server for the ideas whose ids are stored
        /// locally.
        /// </summary>
        public void Get(IApiModelDataSource _this)
        {
            if (!CurrentUser.UserActive)
            {
                GetForId(_this);
                return;
            }

            OutDataSource = _this;
            this._bookmarksType = BookmarksType.getForUser;
            var apiParams = new ApiParams();
            apiParams.SetMethod("GET");
            apiParams.AddHeaderParam("auth-token", CurrentUser.Token);
            base.RequestApiWithParams(apiParams, this);
        }

        void GetForId(IApiModelDataSource _this)
        {
            OutDataSource = _this;
            this._bookmarksType = BookmarksType.getForId;
            // The stored ids are sent as a JSON array string, for example [12,40].
            string ids = JsonConvert.SerializeObject(_bookmarksDB.GetIds());
            var apiParams = new ApiParams();
            apiParams.SetMethod("GET");
            apiParams.AddGetParam("id", ids);
            apiParams.AddHeaderParam("auth-token", CurrentUser.Token);
            base.RequestApiWithParams(apiParams, this);
        }

        /// <summary>
        /// The response data is serialized back to JSON so it can be deserialized into
        /// IdeaDataModel items.
        /// </summary>
        public void ApiModelSuccessResult(object result, object modelSender, object lastResult = null)
        {
            var data = (result as ApiResponse).data;
            string json = JsonConvert.SerializeObject(data);
            var list = new List<IdeaDataModel>();

            // A dictionary payload is treated as an error: the error code empty_ids becomes an
            // empty list, and any other dictionary, with or without an error key, goes to the
            // caller as a failure.
            if (data is Dictionary<string, object>)
            {
                var dict = (Dictionary<string, object>)data;
                if (dict.ContainsKey("error"))
                {
                    if (dict["error"].ToString() == "empty_ids")
                    {
                        OutDataSource.ApiModelSuccessResult(list, modelSender, lastResult);
                        return;
                    }
                    OutDataSource.ApiModelSuccessFailed(dict, modelSender, lastResult);
                    return;
                }
                OutDataSource.ApiModelSuccessFailed(dict, modelSender, lastResult);
                return;
            }


            // Any other payload is handled by request kind; add and delete ignore its content.
            switch (_bookmarksType)
            {
                case BookmarksType.add:
                case BookmarksType.delete:
                    OutDataSource.ApiModelSuccessResult(Successfully, modelSender, lastResult);
                    break;
                case BookmarksType.getForUser:
                case BookmarksType.getForId:
                    list = JsonConvert.DeserializeObject<List<IdeaDataModel>>(json);
                    OutDataSource.ApiModelSuccessResult(list, modelSender, lastResult);
                    break;
                default:
                    break;
            }
        }

        public void ApiModelSuccessFailed(object error, object modelSender, object lastResult = null)
            => OutDataSource.ApiModelSuccessFailed(error, modelSender, lastResult);

        public object GetView()
        {
            if (this.OutDataSource == null)
            {
                return null;
            }
            return this.OutDataSource.GetView();
        }
    }
}
