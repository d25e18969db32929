/*
 * Keeps one in-memory list of comments for an object and drives the API calls that page it, open
 * reply threads, and save, delete, rate or restore single comments. Each request method stores the
 * caller in OutDataSource, sets _commentType, and sends its parameters with a CommentsRequest that
 * restores that type when the response reaches ApiModelSuccessResult. That method hands the
 * response to the matching handler, which edits _currentCommentsData in place and records the
 * changed row's type and position in _commentsForUpdate. After a successful handler, AddLoaders
 * rebuilds the loader rows marked needLoader, and the shared CommentsUpdate object goes to
 * OutDataSource; failures go to its ApiModelSuccessFailed with one of the error names.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Cytalio.Interfaces;
using Newtonsoft.Json;

namespace Cytalio.Models.Api
{
    /// <summary>
    /// Acts both as the model that issues requests and, through CommentsRequest, as the data source
    /// that receives their answers.
    /// </summary>
    public class Comments : ApiModel, IApiModel, IApiModelDataSource
    {
        /// <summary>
        /// Every public request method overwrites this, so results of any request, even an earlier
        /// one still in flight, go to the most recent caller.
        /// </summary>
        public IApiModelDataSource OutDataSource;

        /// <summary>
        /// The list handed to callers, with real comments and needLoader rows mixed; its comments
        /// must be a List&lt;CommentsData.Comment&gt;, because several methods cast it to that
        /// type.
        /// </summary>
        private CommentsData _currentCommentsData;

        /// <summary>
        /// Error names passed as the error object to OutDataSource when a handler cannot use a
        /// response.
        /// </summary>
        public static string RatingHandlerError = "RatingHandlerError";

        public static string SaveHandlerError = "SaveHandlerError";

        public static string DeleteHandlerError = "DeleteHandlerError";

        public static string GetHandlerError = "GetHandlerError";
        public static string RestoreHandlerError = "GetHandlerError";

        /// <summary>
        /// Page sizes sent as limit and limit_children for top-level pages and as limit for thread
        /// pages; being static, a change affects later requests of every instance.
        /// </summary>
        public static int _limit = 10;
        public static int _limitChild = 2;

        /// <summary>
        /// Set by every request for ApiAction, and set again from the request's CommentsRequest
        /// when its response arrives, so each response is handled with its own type.
        /// </summary>
        private CommentTypes _commentType;
        /// <summary>
        /// One update object reused for every result: handlers overwrite its type and position, and
        /// the same instance is handed to OutDataSource each time.
        /// </summary>
        private CommentsUpdate _commentsForUpdate;

        /// <summary>
        /// Lets responses with missing or null members deserialize with defaults instead of
        /// failing.
        /// </summary>
        private readonly JsonSerializerSettings _settings;

        public Comments()
        {
            Model = this;

            _settings = new JsonSerializerSettings
            {
                NullValueHandling = NullValueHandling.Ignore,
                MissingMemberHandling = MissingMemberHandling.Ignore
            };

            _commentsForUpdate = new CommentsUpdate();
            // Starting with an empty list keeps the count and First checks in GetComment working
            // before any load.
            _currentCommentsData = new CommentsData();
            _currentCommentsData.comments = new List<CommentsData.Comment>();
        }

        /// <summary>
        ///     Используется для получения свойств запроса
        /// </summary>
        public string ApiAction()
        {

            // Picks the endpoint from _commentType, which each request method sets right before
            // sending; First, Next and any unlisted type share the top-level comments endpoint.
            switch (_commentType)
            {
                case CommentTypes.First:
                    return Config.ApiGetComments;
                case CommentTypes.Next:
                    return Config.ApiGetComments;
                case CommentTypes.Child:
                    return Config.ApiGetChildComments;
                case CommentTypes.Rating:
                    return Config.ApiRatingComment;
                case CommentTypes.Save:
                    return Config.ApiSaveComment;
                case CommentTypes.Delete:
                    return Config.ApiDeleteComment;
                case CommentTypes.Restore:
                    return Config.ApiRestoreComment;
                default:
                    return Config.ApiGetComments;
            }
        }

        /// <summary>
        ///     Используется для получения сервера запросов
        /// </summary>
        public string ApiServer()
        {
            return Config.ApiServer;
        }

        /// <summary>
        ///     Получения комментариев
        /// </summary>
        public void GetComment(IApiModelDataSource _this, int id, bool first = false)
        {
            OutDataSource = _this;

            string lastId = null;

            var comments = _currentCommentsData;

            // A cached list is reused only on a non-first call: its top row gives last_id. That
            // row may be the main loader, which carries the same id as the comment below it.
            if (comments?.comments?.Count > 0 && !first)
            {
                var comment = _currentCommentsData.comments.First();

                lastId = comment.id.ToString();
                // A list for another object is discarded and a fresh first page is requested.
                if (comment.id_object != id)
                {
                    AutoClear();
                    lastId = null;
                }
                else if (_currentCommentsData.current_offset == 0)
                {
                    // Reached when current_offset is 0, so there is no main loader and nothing
                    // more is fetched: the cached list goes straight back as a Next update at
                    // position 0 without a request.
                    if (_commentsForUpdate == null)
                    {
                        _commentsForUpdate = new CommentsUpdate();
                    }

                    _commentsForUpdate.type = CommentTypes.Next;
                    _commentsForUpdate.commentsData = _currentCommentsData;
                    _commentsForUpdate.position = 0;

                    OutDataSource.ApiModelSuccessResult(_commentsForUpdate, this, null);

                    return;
                }
            }


            // Example: a first call, or one just after AutoClear, has lastId null and sends First;
            // a second call on the same object with current_offset 5 sends Next with the top row's
            // id.
            _commentType = lastId == null ? CommentTypes.First : CommentTypes.Next;

            var apiParams = new ApiParams();
            apiParams.SetMethod("GET");
            apiParams.AddGetParam("token", CurrentUser.Token);
            apiParams.AddGetParam("id", id.ToString());
            apiParams.AddGetParam("limit", _limit.ToString());
            apiParams.AddGetParam("limit_children", _limitChild.ToString());
            apiParams.AddGetParam("last_id", lastId);
            RequestApiWithParams(apiParams, new CommentsRequest(this, _commentType));
        }

        /// <summary>
        ///     Получения ветки комментария
        /// </summary>

        public void GetChildComment(IApiModelDataSource _this, int index)
        {
            OutDataSource = _this;
            // An index outside the list reports GetHandlerError without a request.
            if (index < 0 || index >= _currentCommentsData.comments.Count)
            {
                ApiModelSuccessFailed(GetHandlerError, this, null);
                return;
            }
            _commentType = CommentTypes.Child;

            var mainComment = _currentCommentsData.comments[index];
            var indexMain = _currentCommentsData.comments.IndexOf(mainComment);

            string lastId = null;

            // last_id is sent only when a row follows the chosen one and the thread still has
            // unloaded replies. Example: active_count 5, current_offset 2 and a following row send
            // that row's id; active_count equal to current_offset sends null.
            if (indexMain + 1 < _currentCommentsData.comments.Count
                && mainComment.active_count > 0
                && mainComment.active_count != mainComment.current_offset)
            {
                lastId = _currentCommentsData.comments[indexMain + 1].id.ToString();
            }

            var apiParams = new ApiParams();
            apiParams.SetMethod("GET");
            apiParams.AddGetParam("token", CurrentUser.Token);
            // The thread is requested by the chosen row's id; a child loader copies its parent's
            // id, so choosing the loader asks for the parent's replies.
            apiParams.AddGetParam("id_parent", mainComment.id.ToString());
            apiParams.AddGetParam("limit", _limitChild.ToString());
            apiParams.AddGetParam("last_id", lastId);




            RequestApiWithParams(apiParams, new CommentsRequest(this, _commentType));
        }

        /// <summary>
        /// Returns false without a request when no user token is set, otherwise true once the
        /// request is sent, before any result is known; a given idParent is posted as id_parent.
        /// </summary>
        public bool SaveComment(IApiModelDataSource _this, string body, int idIdea, string idParent = null)
        {
            if (CurrentUser.Token == null)
            {
                return false;
            }

            OutDataSource = _this;

            _commentType = CommentTypes.Save;
            var apiParams = new ApiParams();
            apiParams.SetMethod("POST");
            apiParams.AddGetParam("token", CurrentUser.Token);
            apiParams.AddPostParam("body", body);
            apiParams.AddPostParam("id_object", idIdea.ToString());
            if (idParent != null)
            {
                apiParams.AddPostParam("id_parent", idParent);
            }

            RequestApiWithParams(apiParams, new CommentsRequest(this, _commentType));
            return true;
        }

        /// <summary>
        /// Same token rule and return value as SaveComment; on success HandleRestoreComment sets
        /// the local row's status back to 2.
        /// </summary>
        public bool RestoreComment(IApiModelDataSource _this, int idComment)
        {
            if (CurrentUser.Token == null)
            {
                return false;
            }

            OutDataSource = _this;

            _commentType = CommentTypes.Restore;
            var apiParams = new ApiParams();
            apiParams.SetMethod("POST");
            apiParams.AddGetParam("token", CurrentUser.Token);
            apiParams.AddPostParam("id", idComment.ToString());
            RequestApiWithParams(apiParams, new CommentsRequest(this, _commentType));
            return true;
        }

        /// <summary>
        /// Same token rule and return value as SaveComment; on success HandleDeleteComment keeps
        /// the row in the list and only sets its status to 8.
        /// </summary>
        public bool DeleteComment(IApiModelDataSource _this, int idComment)
        {
            if (CurrentUser.Token == null)
            {
                return false;
            }

            OutDataSource = _this;

            _commentType = CommentTypes.Delete;
            var apiParams = new ApiParams();
            apiParams.SetMethod("POST");
            apiParams.AddGetParam("token", CurrentUser.Token);
            apiParams.AddPostParam("id", idComment.ToString());
            RequestApiWithParams(apiParams, new CommentsRequest(this, _commentType));
            return true;
        }

        public bool RatingComment(IApiModelDataSource _this, int idComment, CommentRating rating)
        {
            if (CurrentUser.Token == null)
            {
                return false;
            }

            OutDataSource = _this;

            _commentType = CommentTypes.Rating;
            var apiParams = new ApiParams();
            apiParams.SetMethod("POST");
            apiParams.AddGetParam("token", CurrentUser.Token);
            apiParams.AddPostParam("id", idComment.ToString());
            // The enum name in lower case is posted: Like becomes "like", Dislike becomes
            // "dislike".
            apiParams.AddPostParam("type", rating.ToString("F").ToLower());

            RequestApiWithParams(apiParams, new CommentsRequest(this, _commentType));
            return true;
        }

        public void ApiModelSuccessResult(object result, object modelSender, object lastResult)
        {
            // A result that is not an ApiResponse becomes null here; GetObject then catches the
            // failed read and the handler reports its error.
            var response = result as ApiResponse;

            bool isSuccess = true;
            // Dispatches on the type CommentsRequest restored for this response; handlers report
            // their own failures, so no error is raised here.
            switch (_commentType)
            {
                case CommentTypes.Restore:
                    isSuccess = HandleRestoreComment(response);
                    break;
                case CommentTypes.Rating:
                    isSuccess = HandleRatingComment(response);
                    break;
                case CommentTypes.Save:
                    isSuccess = HandleSaveComment(response);
                    break;
                case CommentTypes.Delete:
                    isSuccess = HandleDeleteComment(response);
                    break;
                case CommentTypes.First:
                    isSuccess = HandleGetComments(response);
                    break;
                case CommentTypes.Next:
                    isSuccess = HandleGetComments(response);
                    break;
                case CommentTypes.Child:
                    isSuccess = HandleGetComments(response);
                    break;
            }

            if (isSuccess) {
                // Loaders are rebuilt after every successful change, because handlers insert rows
                // and each loader's place depends on the rows around it.
                AddLoaders ();

                _currentCommentsData.commentType = _commentType;

                if (_commentsForUpdate == null) {
                    _commentsForUpdate = new CommentsUpdate ();
                    _commentsForUpdate.type = _commentType;
                }

                // The same list reference is handed out, so the caller also sees later in-place
                // edits.
                _commentsForUpdate.commentsData = _currentCommentsData;

                if (OutDataSource != null) {
                    OutDataSource.ApiModelSuccessResult (_commentsForUpdate, modelSender, lastResult);
                }
            }

        }

        /// <summary>
        /// Turns the loosely typed response.data into T by serializing it back to JSON and
        /// deserializing it with _settings. An empty JSON array or object, or any exception such as
        /// from a null response, gives default(T), which every handler treats as failure.
        /// </summary>
        private T GetObject<T>(ApiResponse response)
        {
            try
            {
                var data = JsonConvert.SerializeObject(response.data);
                if (data == null || data.Equals("[]") || data.Equals("{}"))
                {
                    return default(T);
                }
                return JsonConvert.DeserializeObject<T>(data, _settings);
            }
            catch (Exception)
            {
                return default(T);
            }
        }

        private bool HandleRestoreComment(ApiResponse response)
        {
            var result = GetObject<RestoreResult>(response);
            // Succeeds only for a non-zero id_comment that matches a real row; that row gets
            // id_status 2, the only status for which Comment.Rating is not zero.
            if (result != null && result.id_comment != 0)
            {

                var comment = _currentCommentsData.comments.FirstOrDefault(x => x.id == result.id_comment && !x.needLoader);

                if (comment != null)
                {
                    comment.id_status = 2;
                    _commentsForUpdate.position = GetCommentPositionById(comment.id);
                    _commentsForUpdate.type = CommentTypes.Restore;
                    return true;
                }
            }
            ApiModelSuccessFailed(RestoreHandlerError, this, null);
            return false;
        }

        private bool HandleSaveComment(ApiResponse response)
        {

            var comment = GetObject<CommentsData.Comment>(response);
            // A saved comment needs a non-zero id and tree; when tree equals id it starts a new
            // thread and is appended at the end.
            if (comment != null && comment.id != 0 && comment.tree != 0)
            {
                if (comment.tree == comment.id)
                {
                    _currentCommentsData.comments?.Add(comment);
                }
                else
                {
                    // A reply goes right after the last row of its thread. Example: A and B in
                    // tree 5, then C in tree 9; a reply in tree 5 finds index 1 and is inserted at
                    // 2, before C. With no row of that tree the index is -1, so it lands at 0, or
                    // is appended to an empty list.
                    int index = ((List<CommentsData.Comment>)_currentCommentsData.comments).FindLastIndex(x => x.tree == comment.tree);


                    if (index + 1 >= _currentCommentsData.comments.Count)
                    {
                        _currentCommentsData.comments?.Add(comment);
                    }
                    else
                    {

                        _currentCommentsData.comments?.Insert(index + 1, comment);
                    }
                }
                _commentsForUpdate.position = GetCommentPositionById(comment.id);
                _commentsForUpdate.type = CommentTypes.Save;
                return true;
            }

            ApiModelSuccessFailed(SaveHandlerError, this, null);
            return false;
        }

        private bool HandleRatingComment(ApiResponse response)
        {
            var rating = GetObject<RatingResult>(response);
            if (rating != null && rating.id_comment != 0)
            {
                var comment =
                    _currentCommentsData.comments.FirstOrDefault(x => x.id == rating.id_comment && !x.needLoader);

                if (comment != null)
                {
                    // Counts are stored as absolute values, so a negative minus from the server
                    // still reads as a positive count.
                    comment.rating_minus = Math.Abs(rating.minus);
                    comment.rating_plus = Math.Abs(rating.plus);

                    if (comment.current_user_it_like == null)
                    {
                        comment.current_user_it_like = new CommentsData.CurrentUserItLike();
                    }
                    // Only id_action is changed on the user's vote record; a record is created
                    // first when the row had none.
                    comment.current_user_it_like.id_action = rating.id_action;

                    _commentsForUpdate.position = GetCommentPositionById(comment.id);
                    _commentsForUpdate.type = CommentTypes.Rating;

                    return true;
                }
            }

            ApiModelSuccessFailed(RatingHandlerError, this, null);
            return false;
        }

        private bool HandleDeleteComment(ApiResponse response)
        {
            var deleteResult = GetObject<DeleteResult>(response);
            if (deleteResult != null && deleteResult.id_comment != 0)
            {
                var comment =
                    _currentCommentsData.comments.FirstOrDefault(
                        x => x.id == deleteResult.id_comment && !x.needLoader);

                if (comment != null)
                {
                    // The row stays in the list, so later Save and Rating lookups still find it;
                    // with status 8 its Rating reads 0.
                    _commentsForUpdate.position = GetCommentPositionById(comment.id);

                    _commentsForUpdate.type = CommentTypes.Delete;

                    comment.id_status = 8;

                    return true;
                }
            }

            ApiModelSuccessFailed(DeleteHandlerError, this, null);
            return false;
        }

        private bool HandleGetComments(ApiResponse response)
        {
            // Empty or unreadable data fails the load and leaves the list as it was.
            var commentsData = GetObject<CommentsData>(response);
            if (commentsData?.comments == null)
            {
                ApiModelSuccessFailed(GetHandlerError, this, null);
                return false;
            }
            // Loads report position 0 unless the thread case below replaces it with the insertion
            // index.
            _commentsForUpdate.type = _commentType;
            _commentsForUpdate.position = 0;

            switch (_commentType)
            {
                // A first page replaces the whole list, dropping every row held before.
                case CommentTypes.First:
                    _currentCommentsData = new CommentsData();
                    _currentCommentsData = commentsData;
                    break;
                case CommentTypes.Next:
                    // A later top-level page takes the server's counters and is placed above the
                    // rows already shown, so the list grows upward.
                    _currentCommentsData.count_comments = commentsData.count_comments;
                    _currentCommentsData.current_offset = commentsData.current_offset;
                    (_currentCommentsData.comments as List<CommentsData.Comment>)?.InsertRange(0, commentsData.comments);

                    break;
                case CommentTypes.Child:
                    // A thread answer with no rows, or for a thread no longer in the list, fails.
                    var parent = commentsData.comments.Count > 0
                        ? ((List<CommentsData.Comment>)_currentCommentsData.comments).Find(x => x.id == commentsData.comments.First().tree)
                        : null;
                    if (parent == null)
                    {
                        ApiModelSuccessFailed(GetHandlerError, this, null);
                        return false;
                    }
                    // The thread root is found by the tree of the first reply; its current_offset
                    // decides whether AddLoaders keeps a loader after it.
                    parent.current_offset = commentsData.current_offset;

                    // New replies go where the thread's loader stands, and that index is the
                    // reported position; AddLoaders then moves the loader back to right after the
                    // root, above these replies.
                    var index =
                        _currentCommentsData.comments.IndexOf(
                            ((List<CommentsData.Comment>)_currentCommentsData.comments).Find(
                                x => x.id == commentsData.comments.First().tree && x.needLoader));
                    ((List<CommentsData.Comment>)_currentCommentsData.comments).InsertRange(index, commentsData.comments);
                    _commentsForUpdate.position = index;

                    break;
            }
            return true;
        }

        /// <summary>
        /// Index of the first real row with that id, skipping loaders that share ids, or -1 when
        /// there is none or no list.
        /// </summary>
        public int GetCommentPositionById(int idComment)
        {
            if (_currentCommentsData?.comments != null)
            {
                return ((List<CommentsData.Comment>)_currentCommentsData.comments).FindIndex(x => x.id == idComment && !x.needLoader);
            }
            return -1;
        }

        /// <summary>
        /// Removes every loader row and adds them anew: a main loader on top when the list-level
        /// current_offset is above 0, and a child loader after each row whose own current_offset is
        /// above 0.
        /// </summary>
        private void AddLoaders()
        {
            ((List<CommentsData.Comment>)_currentCommentsData.comments).RemoveAll(x => x.needLoader);

            if (_currentCommentsData.current_offset > 0)
            {
                AddMainLoader();
            }

            // The main loader has offset 0 and child loaders are added only after this search, so
            // no loader gets a loader of its own.
            var commentList = ((List<CommentsData.Comment>)_currentCommentsData.comments).FindAll(x => x.current_offset > 0);
            AddLoaderChild(commentList);
        }

        private void AddLoaderChild(List<CommentsData.Comment> childList)
        {
            foreach (var comment in childList)
            {
                // The loader copies the fields GetChildComment reads when the loader row is
                // chosen: id, tree, active_count and current_offset.
                var loader = new CommentsData.Comment
                {
                    id = comment.id,
                    tree = comment.tree,
                    depth = comment.depth,
                    id_object = comment.id_object,
                    active_count = comment.active_count,
                    current_offset = comment.current_offset,
                    needLoader = true,
                    isChild = true

                };

                // Looked up at insert time, so rows shifted by earlier inserts in this loop are
                // still found.
                var position = _currentCommentsData.comments.IndexOf(comment);
                _currentCommentsData.comments?.Insert(position + 1, loader);
            }
        }

        /// <summary>
        /// Needs a non-empty list, as First throws on an empty one; the loader takes the top row's
        /// id, which GetComment later sends as last_id.
        /// </summary>
        private void AddMainLoader()
        {
            var comment = _currentCommentsData.comments.First();
            var loader = new CommentsData.Comment
            {
                id = comment.id,
                tree = comment.tree,
                depth = comment.depth,
                id_object = comment.id_object,
                needLoader = true
            };

            _currentCommentsData.comments?.Insert(0, loader);
        }

        private void AutoClear()
        {
            // An empty list, not a null one, so the list can be read even if the reload fails.
            _currentCommentsData = new CommentsData { comments = new List<CommentsData.Comment>() };
        }


        /// <summary>
        /// Replacing the data changes what every later request and handler works on; the new
        /// comments must still be a List&lt;CommentsData.Comment&gt; for the casts elsewhere.
        /// </summary>
        public CommentsData CurrentCommentsData
        {
            get
            {
                return _currentCommentsData;
            }
            set
            {
                _currentCommentsData = value;
            }
        }
        public CommentsData.Comment GetCommentFromId(int id)
        {
            try
            {
                // Loader rows share ids with real comments, so they are skipped.
                return _currentCommentsData.comments.LastOrDefault(x => x.id == id && !x.needLoader);

            }
            catch
            {
                return null;
            }
        }


        public void ApiModelSuccessFailed(object error, object modelSender, object lastResult)
        {
            // With no caller set, the error is dropped.
            OutDataSource?.ApiModelSuccessFailed(error, modelSender, lastResult);
        }

        public object GetView()
        {
            return OutDataSource?.GetView();
        }

        public enum CommentRating
        {
            Like,
            Dislike
        }

        /// <summary>
        /// Names both the kind of request pending and, in CommentsUpdate, the kind of change
        /// reported.
        /// </summary>
        public enum CommentTypes
        {
            First,
            Next,
            Child,
            Save,
            Delete,
            Rating,
            Restore
        }

        /// <summary>
        /// What OutDataSource receives on success: the change type, the index of the changed row in
        /// commentsData.comments, and the whole list.
        /// </summary>
        public class CommentsUpdate
        {
            public CommentTypes type;
            /// <summary>
            /// Stays -1 until a handler sets it; GetCommentPositionById also yields -1 when no real
            /// row has the id.
            /// </summary>
            public int position = -1;
            public CommentsData commentsData;
        }

        /// <summary>
        /// The data source of one request: it hands the response back to the list together with
        /// the type that request was made with.
        /// </summary>
        private class CommentsRequest : IApiModelDataSource
        {
            private readonly Comments _comments;
            private readonly CommentTypes _commentType;

            public CommentsRequest(Comments comments, CommentTypes commentType)
            {
                _comments = comments;
                _commentType = commentType;
            }

            public object GetView()
            {
                return _comments.GetView();
            }

            public void ApiModelSuccessResult(object result, object modelSender, object lastResult)
            {
                _comments._commentType = _commentType;
                _comments.ApiModelSuccessResult(result, modelSender, lastResult);
            }

            public void ApiModelSuccessFailed(object error, object modelSender, object lastResult)
            {
                _comments.ApiModelSuccessFailed(error, modelSender, lastResult);
            }
        }

        /// <summary>
        /// NullValueHandling.Ignore leaves a JSON null as 0, and an id_comment of 0 fails
        /// HandleRatingComment.
        /// </summary>
        private class RatingResult
        {
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public int id_comment { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public int plus { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public int minus { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public int dif { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public int id_action { get; set; }
        }

        /// <summary>
        /// Only a non-zero id_comment counts as success.
        /// </summary>
        private class DeleteResult
        {
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public int id_comment { get; set; }
        }

        /// <summary>
        /// Only a non-zero id_comment counts as success.
        /// </summary>
        private class RestoreResult
        {
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public int id_comment { get; set; }
        }

        /// <summary>
        /// Payload of a comments load, also kept as the local list; a current_offset above 0 puts a
        /// main loader on top.
        /// </summary>
        public class CommentsData
        {
            public IList<Comment> comments { get; set; }

            public int count_comments { get; set; }

            public int current_offset { get; set; }

            /// <summary>
            /// Set to the type of the last successful request before each update is sent.
            /// </summary>
            public CommentTypes commentType { get; set; }

            public string message { get; set; }

            /// <summary>
            /// One row of the list: a comment from the server, or a loader row with needLoader set
            /// that AddLoaders builds from a real row's fields.
            /// </summary>
            public class Comment
            {
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public int id { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public int tree { get; set; }
                public string path { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public int depth { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public int sort { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public int id_object { get; set; }
                public string body { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public int id_user { get; set; }
                public string created_at { get; set; }
                public string updated_at { get; set; }
                public string created_at_format { get; set; }
                public string updated_at_format { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public int id_status { get; set; }
                public string f_name { get; set; }
                public string s_name { get; set; }
                public string img_url { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public int rating_plus { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public int rating_minus { get; set; }

                public CurrentUserItLike current_user_it_like { get; set; }

                /// <summary>
                /// active_count and current_offset drive thread paging: a current_offset above 0
                /// adds a child loader, and GetChildComment compares the two before sending
                /// last_id.
                /// </summary>
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public int active_count { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public int current_offset { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public bool is_mine_comment { get; set; }

                /// <summary>
                /// Marks loader rows; lookups by id skip them because they copy a real row's id.
                /// </summary>
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public bool needLoader;
                /// <summary>
                /// Set only on child loaders, which tells them apart from the main loader.
                /// </summary>
                public bool isChild;
                /// <summary>
                /// Zero unless id_status is 2, otherwise plus minus minus. Example: plus 7 and
                /// minus 3 give 4.
                /// </summary>
                public int Rating
                {
                    get
                    {
                        if (id_status != 2)
                        {
                            return 0;
                        }
                        return Math.Abs(rating_plus) - Math.Abs(rating_minus);
                    }
                }

                public string AuthorFullName
                {
                    get
                    {
                        // Missing parts become empty and the extra space is trimmed: f_name "A"
                        // with no s_name gives "A".
                        return string.Format("{0} {1}", f_name ?? "", s_name ?? "").Trim();
                    }
                }
            }

            /// <summary>
            /// The current user's vote on a comment; HandleRatingComment changes only its
            /// id_action.
            /// </summary>
            public class CurrentUserItLike
            {
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public int id_user { get; set; }
                public string date { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public int id_action { get; set; }
            }
        }
    }
}
