/*
 * Presents the comment list for one idea and sends comment actions through one Comments API
 * object. Each public action wraps its API call in ApiInvoker, which turns a thrown exception into
 * a crash report and a failure callback. Results come back through the base presenter's success
 * callback. A CommentsUpdate replaces the model with a copy of its comment list and records the
 * position and action type it concerns, so the view can react to that row. A null result sets
 * isLoadingEnd.
 */
using System;
using System.Linq;
using Cytalio.Models.Api;
using static Cytalio.Models.Api.Comments;

namespace Cytalio.Droid.Presenters
{
    internal class IdeaCommentsListPresenter : RecyclerListPresenter<CommentsData.Comment>
    {
        private CommentTypes _lastActionType;
        /// <summary>
        /// Stays -1 until the first CommentsUpdate arrives.
        /// </summary>
        private int _lastUpdatedPosition = -1;
        private Comments _comments;

        /// <summary>
        /// Id текущей идеи
        /// </summary>
        public int Id { get; }

        /// <summary>
        /// 
        /// Позиция последнего элемента на которого совершили действия.
        /// Например в ContextMenu выбрали Ответить, тогда в индекс нужно закинуть текущую позицию и в дочернем презентере уже выполнить метод.
        /// Post comment
        /// </summary>
        public int LastUpdatePos => _lastUpdatedPosition;

        public CommentTypes LastActionType => _lastActionType;

        public IdeaCommentsListPresenter(int id) : base(false)
        {
            Id = id;
            _comments = new Comments();
        }

        protected override void loadData()
        {
            GetComments();
        }

        public void GetComments(bool first = false)
        {
            void ActionToExecute()
            {
                _comments?.GetComment(this, Id, first);
            }

            ApiInvoker(ActionToExecute);
        }

        ///<summary>
        /// Get child comments.
        /// Required Presenter.Model change because will be HandleResult where compare HashCode obj List comments and first argument
        /// </summary>
        public void GetChildComments(int parrentAdapterPos)
        {
            void ActionToExecute()
            {
                _comments?.GetChildComment(this, parrentAdapterPos);
            }

            ApiInvoker(ActionToExecute);
        }

        public void SendComments(string text, string idParent)
        {
            void ActionToExecute()
            {
                _comments?.SaveComment(this, text, Id, idParent);
            }

            ApiInvoker(ActionToExecute);
        }

        public void DeleteComment(int idComment)
        {
            void ActionToExecute()
            {
                _comments?.DeleteComment(this, idComment);
            }

            ApiInvoker(ActionToExecute);
        }

        public void RestoreComment(int idComment)
        {
            void ActionToExecute()
            {
                _comments?.RestoreComment(this, idComment);
            }

            ApiInvoker(ActionToExecute);
        }

        public void RatingComment(int idComment, CommentRating rating)
        {
            void ActionToExecute()
            {
                _comments?.RatingComment(this, idComment, rating);
            }

            ApiInvoker(ActionToExecute);
        }

        protected override void UpdateView()
        {
            if (!setupDone())
            {
                return;
            }

            if (!Model.Any())
            {
                View().showData(Model);
                return;
            }
            View().showData(Model);
        }

        private void ApiInvoker(Action action)
        {
            try
            {
                action.Invoke();
            }
            catch (Exception ex)
            {
                // The report text joins the local function's method name, the type name of the
                // ParameterInfo array (not its contents) and the exception message.
                global::Firebase.Crash.FirebaseCrash.Report(new Exception(
                    $"{action.Method.Name} {action.Method.GetParameters()} {ex.Message}"));
                // Goes down the same path as an API error: isLoading is cleared, and a bound view
                // with no model gets showError.
                ApiModelSuccessFailed("OnInvokeApiError", this, null);
            }
        }

        protected override void HandleResult(object result)
        {
            if (result == null)
            {
                // A null result only sets isLoadingEnd and leaves the model unchanged.
                isLoadingEnd = true;
                return;
            }

            if (result is CommentsUpdate update)
            {
                _lastUpdatedPosition = update.position;
                _lastActionType = update.type;
                // A new list is built, so the model is a separate object from the update's list;
                // the base callback then calls UpdateView to show it.
                Model = new System.Collections.Generic.List<CommentsData.Comment>(update.commentsData.comments);
            }
        }
    }
}
