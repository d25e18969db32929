/*
 * Shows an idea's comments in a recycler list and turns user actions on them into calls on
 * IdeaCommentsListPresenter. The factory stores the idea id in Arguments and builds the presenter.
 * After a state restore, OnCreate takes the presenter from PresenterManager, or rebuilds it from
 * that id, or opens the splash screen when neither is possible. Item actions arrive through
 * OnEvent, which checks login, remembers the comment being answered, and forwards likes, replies,
 * deletions and paged loads. showData holds back rendering until the adapter has its idea header.
 */
using System.Collections.Generic;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Cytalio.Droid.Adapters;
using Cytalio.Droid.Presenters;
using Cytalio.Models.Api;
using static Cytalio.Models.Api.Comments;
using static Cytalio.Models.Api.Comments.CommentsData;
using Firebase.Crash;
using System.Threading.Tasks;
using Cytalio.Droid.Tools;
using Android.Content;
using Cytalio.Droid.Activities;
using System;

namespace Cytalio.Droid.Fragments
{
    class CommentsListFragment : RecyclerListFragment<Comment>, View.IOnClickListener, IOnEventListener
    {
        /// <summary>
        /// Bundle key for the idea id, which survives recreation so the presenter can be rebuilt
        /// from it.
        /// </summary>
        private const string IDEA_ID = "fragmentCommentsIdeaId";
        public static CommentsListFragment CreateCommentsListFragment(int ideaId)
        {
            var fragment = new CommentsListFragment();
            Bundle args = new Bundle();
            args.PutInt(IDEA_ID, ideaId);
            fragment.Arguments = args;
            // The presenter lives only on this instance, so after recreation OnCreate has to
            // restore or rebuild it.
            fragment.presenter = new IdeaCommentsListPresenter(ideaId);
            return fragment;
        }
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            itemLayoutId = Resource.Layout.CommentItem;
            emptyLayoutId = 0;
            if (savedInstanceState != null)
            {
                // If the manager cannot return the saved presenter, the fallbacks below apply.
                presenter = (RecyclerListPresenter<Comment>)PresenterManager.getInstance().restorePresenter(savedInstanceState);

                if (presenter == null)
                {
                    if (Arguments != null)
                    {
                        // An absent key yields -1 as the idea id.
                        presenter = new IdeaCommentsListPresenter(Arguments.GetInt(IDEA_ID, -1));
                    }
                    else
                    {
                        FirebaseCrash.Report(new Exception("presenter is null, start splash"));

                        // activity was set in BaseFragment.OnAttach, which Android runs before
                        // OnCreate.
                        Intent intent = new Intent(activity, typeof(SplashActivity));
                        StartActivity(intent);
                    }
                }
            }
        }

        /// <summary>
        /// Left empty, so nothing is shown when the base list reports an empty model.
        /// </summary>
        public override void showEmpty()
        {
            
        }

        /// <summary>
        /// Id of the comment chosen for a reply. -1 means the next sent comment is top-level.
        /// Answer sets it and SendComment clears it.
        /// </summary>
        int answerCommentId = -1;

        public override void OnResume()
        {
            base.OnResume();
        }
        protected override void init()
        {
            base.init();
            LinearLayoutManager layoutManager = new LinearLayoutManager(activity);
            recyclerView.SetLayoutManager(layoutManager);
            // Clears the scroll listener, so more comments are fetched through LoadComments events
            // rather than by scrolling.
            recyclerView.RemoveOnScrollListener(null);
            recyclerView.SetOnScrollListener(null);
            
            // The adapter receives this fragment, which implements the listener interfaces for
            // item actions.
            adapter = new CommentsListAdapter(activity, itemLayoutId, this);
            recyclerView.SetAdapter(adapter);
        }

        /// <summary>
        /// Because the method is async void, the caller returns at once. The method polls every 25
        /// ms until the adapter has IdeaDetails and only then lets the base list render.
        /// </summary>
        public override async void showData(List<Comment> items)
        {
            while (((CommentsListAdapter)adapter).IdeaDetails == null)
            {
                Console.WriteLine("Header is null");
                await Task.Delay(25);
            }
            base.showData(items);
        }
        /// <summary>
        /// This is the call that gives the adapter the idea model that showData is waiting for.
        /// </summary>
        public void SetHeader(IdeaDetailsModel model)
        {
            ((CommentsListAdapter)adapter).UpdateHeader(model);
        }
        public override void OnClick(View v)
        {

        }
        /// <summary>
        /// Returns false when the action is refused (a signed-out user, or a child loader without a
        /// position) and true otherwise. data is a Comment for every event except SendComment,
        /// where its text is sent.
        /// </summary>
        public bool OnEvent(EventName eventName, object data, int position = -1)
        {
            // Signed-out users may only load more comments; every other action sends them to the
            // login prompt.
            if (!Utils.CheckLogin() && eventName != EventName.LoadComments)
            {
                UserManager.NotAccessed(activity);
                return false;
            }
            switch (eventName)
            {
                case EventName.CommentLike:
                    Comment likeComment = (Comment)data;
                    ((IdeaCommentsListPresenter)presenter).RatingComment(likeComment.id, CommentRating.Like);
                    break;
                case EventName.CommentDislike:
                    Comment dislikeComment = (Comment)data;
                    ((IdeaCommentsListPresenter)presenter).RatingComment(dislikeComment.id, CommentRating.Dislike);
                    break;
                case EventName.Answer:
                    Comment answerComment = (Comment)data;
                    // Only remembered here; the next SendComment uses it.
                    answerCommentId = answerComment.id;
                    break;
                case EventName.SendComment:
                    string text = data.ToString();
                    // For example, after answering comment 57 replyId is "57". With no pending
                    // answer it is null and the comment is top-level.
                    string replyId = answerCommentId != -1 ? answerCommentId.ToString() : null;
                    ((IdeaCommentsListPresenter)presenter).SendComments(text, replyId);
                    // Reset so that a later comment is not sent as a reply too.
                    answerCommentId = -1;
                    break;
                case EventName.DeleteComment:
                    Comment deleteComment = (Comment)data;
                    ((IdeaCommentsListPresenter)presenter).DeleteComment(deleteComment.id);
                    break;
                case EventName.LoadComments:
                    Comment loadComments = (Comment)data;
                    // Only loader items trigger a load. Other comments fall through and still
                    // return true.
                    if (loadComments.needLoader)
                    {
                        if(loadComments.isChild)
                        {
                            if(position == -1)
                            {
                                return false;
                            }
                            // Steps the position back by one, clamped at zero: 5 becomes 4 and 0
                            // stays 0.
                            position = position == 0 ? position : position - 1;
                            ((IdeaCommentsListPresenter)presenter).GetChildComments(position);
                        }
                        else
                        {
                            presenter.StartLoadData();
                        }
                        // The loading indicator is shown for both child and top-level loads.
                        presenter.View().showLoading();
                    }
                    break;
            }

            return true;
        }
    }
}
