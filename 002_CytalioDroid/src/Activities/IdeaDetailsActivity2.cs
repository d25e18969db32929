/*
 * Shows one idea with its comment thread under a collapsing app bar. OnCreate wires the views and
 * takes the idea presenter, either restored or built from the intent's id. OnResume binds that
 * presenter, which delivers the idea to showData(IdeaDetailsModel). That method stores _model and
 * only then binds the comments presenter, whose results reach showData(List<Comment>), so _model
 * is set before any comment list arrives. A ViewAnimator switches between list, loading and error
 * children. List rows report likes, replies, deletes and loads through OnEvent, and bookmark
 * toggles report back through the IApiModelDataSource callbacks at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Util;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Net;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V4.Widget;
using Android.Support.V7.App;
using Android.Support.V7.Content.Res;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Views;
using Android.Views.Animations;
using Android.Views.InputMethods;
using Android.Widget;
using Cytalio.Droid.Adapters;
using Cytalio.Droid.Presenters;
using Cytalio.Droid.Tools;
using Cytalio.Droid.Ui;
using Cytalio.Droid.Viewholders;
using Cytalio.Droid.Views;
using Cytalio.Interfaces;
using Cytalio.Models.Api;
using static Cytalio.Models.Api.Comments;
using Com.Bumptech.Glide;
using Com.Bumptech.Glide.Request;
using Com.Bumptech.Glide.Request.Target;
using Com.Bumptech.Glide.Request.Transition;
using Firebase.Crash;
using Java.Lang;
using Microsoft.AppCenter.Crashes;
using Xamarin.Facebook.AppEvents;
using Object = Java.Lang.Object;
using Exception = System.Exception;
using Uri = Android.Net.Uri;
using Toolbar = Android.Support.V7.Widget.Toolbar;
using Comment = Cytalio.Models.Api.Comments.CommentsData.Comment;

namespace Cytalio.Droid.Activities
{
    /// <summary>
    /// Portrait only; orientation and screen-size changes do not recreate the activity. The two
    /// intent filters accept a custom action and browsable https links under a path prefix, whose
    /// URL CreateNewPresenter parses when no "id" extra is given.
    /// </summary>
    [Activity(Label = "@string/app_name", Theme = "@style/AppTheme.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize, WindowSoftInputMode = SoftInput.AdjustPan | SoftInput.StateUnchanged)]
    [IntentFilter(new[]
    {
        "ru.alnovio.cytalio.SHOW_IDEA_DETAILS"
    }, Categories = new[]
    {
        "android.intent.category.DEFAULT"
    })]
    [IntentFilter(new[]
    {
        Intent.ActionView
    },
    DataScheme = "https",
    DataHost = "www.ideas-portal.example",
    DataPathPrefix = "/cytalio",
    Categories = new[]
    {
        Intent.CategoryDefault,
        Intent.CategoryBrowsable
    })]
    public class IdeaDetailsActivity2 : AppCompatActivity, IIdeaDetailsView, IBaseLoadingView, IBaseView, IRecyclerListView<Comment>, IOnEventListener, IApiModelDataSource
    {
        // Child indexes of _animator. They must match the order of the children in the layout,
        // because DisplayedChild is set to these numbers directly.
        private const int PositionList = 0;
        private const int PositionLoading = 1;
        private const int PositionError = 2;
        // The comment being replied to. The Answer event sets it, and its f_name leads the edit
        // text as "Name, ". Sending a comment, or editing the name prefix away in
        // OnCommentTextChanged, sets it back to null.
        private Comment _answerComment;
        // Set after the first comment list has filled the header views, so later list refreshes do
        // not reload the image or re-expand the app bar.
        private bool _isDataLoad = false;
        public IdeaDetailsActivity2()
        {
        }
        public static Votes NewVote { get; set; } = Votes.Null;
        private IdeaDetailsPresenter _ideaPresenter;
        private IdeaCommentsListPresenter _commentsPresenter;
        private IdeaDetailsModel _model;
        private Bookmarks _bookmarks;
        // While true, back presses leave fullscreen video instead of closing the activity.
        public bool IsVideoFullScreen { get; set; }

        public IdeaDetailsViewHolder HeaderViewHolder { get; set; }
    

        private CommentsListAdapter _adapter;

        private AppBarLayout _appbar;
        private Toolbar _toolbar;
        private CollapsingToolbarLayout _collapsingBar;
        private EditText _etComment;
        private ImageButton _btnSendComment;
        private Button _btnUpdate;
        private ViewAnimator _animator;
        private RecyclerView _recyclerView;
        private ImageView _imageBookmark;
        private ImageView _imageShare;
        private FloatingActionButton _fab;
        private View _sbBackground;

        // These flags record the current state, so a fade runs only when the collapse fraction
        // crosses a threshold, not on every offset event.
        private bool _isTheTitleVisible = false;
        private bool _isTheTitleContainerVisible = true;
        private LinearLayout _titleContainer;
        private TextView _title;
        private TextView _barTitle;
        // Collapse fractions from 0 (expanded) to 1 (collapsed). At 0.3 the large title block
        // fades out, and at 0.5 the toolbar title and bookmark icon appear. Between 0.3 and 0.5
        // neither title shows.
        private static float PERCENTAGE_TO_SHOW_TITLE_AT_TOOLBAR = 0.5f;
        private static float PERCENTAGE_TO_HIDE_TITLE_DETAILS = 0.3f;
        private static int ALPHA_ANIMATIONS_DURATION = 200;
        // Separate drawables for toolbar and status bar. Both get the same alpha, 0 to 255, from
        // SetBarAlpha.
        private ColorDrawable _abColor;
        private ColorDrawable _sbColor;
        private AppEventsLogger logger;

        // Explicit interface member that forwards the presenters' title to the activity's own
        // Title.
        string IBaseView.Title
        {
            get
            {
                return base.Title;
            }
            set
            {
                base.Title = value;
            }
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The layout must be set before any FindViewById. InitViews reads the title TextView
            // from _toolbar, so the toolbar is looked up first.
            SetContentView(Resource.Layout.activity_idea_details);
            logger = AppEventsLogger.NewLogger(this);
            _bookmarks = new Bookmarks();

            _toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(_toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowHomeEnabled(true);
            _appbar = FindViewById<AppBarLayout>(Resource.Id.appbar);
            _collapsingBar = FindViewById<CollapsingToolbarLayout>(Resource.Id.collapsing_toolbar);
            // The toolbar and status bar colours start transparent over the header image and
            // follow the collapse through SetBarAlpha.
            _abColor = new ColorDrawable(Resources.GetColor(Resource.Color.colorPrimary));
            _sbColor = new ColorDrawable(Resources.GetColor(Resource.Color.colorPrimary));
            _toolbar.Background = _abColor;
            InitViews();
            // Alpha 0 makes the bar transparent over the expanded header until the user scrolls.
            SetBarAlpha(0);

            // A presenter kept across recreation is taken back; otherwise the idea id comes from
            // the intent.
            _ideaPresenter = PresenterManager.getInstance().restorePresenter(savedInstanceState) as IdeaDetailsPresenter
                ?? CreateNewPresenter();
            // The comments presenter is always new. Only the idea presenter is saved in
            // OnSaveInstanceState, and the comments presenter is keyed by its Id.
            _commentsPresenter = new IdeaCommentsListPresenter(_ideaPresenter.Id);

            _appbar.OffsetChanged += OnAppBarOffsetChanged;
            _imageBookmark.Click += OnBookmarkIconClick;
            _fab.Click += OnFabClick;
            _imageShare.Click += OnShareClick;
            _btnUpdate.Click += OnUpdateClick;
            _btnSendComment.Click += OnSendCommentClick;
            _etComment.TextChanged += OnCommentTextChanged;
        }

        // Only the idea presenter is bound here. The comments presenter is bound in showData once
        // the idea has arrived, so comments load after the idea.
        protected override void OnResume()
        {

            base.OnResume();

            _ideaPresenter.BindView(this);

        }

        // Both presenters are unbound, so results arriving while paused do not touch the views.
        protected override void OnPause()
        {
            base.OnPause();

            _ideaPresenter.UnbindView();
            _commentsPresenter.UnbindView();
        }

        // VerticalOffset runs from 0 (expanded) down to -TotalScrollRange (collapsed). For
        // example, with a range of 400 and an offset of -200 the fraction is 0.5: alpha becomes
        // 127, the title block is hidden and the toolbar title and bookmark icon appear.
        private void OnAppBarOffsetChanged(object o, AppBarLayout.OffsetChangedEventArgs e)
        {
            int totalScrollRange = _appbar.TotalScrollRange;
            float percentage = (float)System.Math.Abs(e.VerticalOffset) / totalScrollRange;
            Log.Debug("BAR_SCROLL", string.Format("{0} {1} {2}", percentage,
                e.VerticalOffset, _appbar.TotalScrollRange));
            SetBarAlpha((int)(255 * percentage));

            HandleAlphaOnTitle(percentage);

            HandleToolbarTitleVisibility(percentage);

            // The keyboard is closed whenever the bar is less than 90% collapsed, so it stays up
            // only with the header almost fully scrolled away.
            if (percentage <= 0.9)
                Utils.HideKeyboard(this);

            if (percentage >= PERCENTAGE_TO_SHOW_TITLE_AT_TOOLBAR)
            {
                // The toolbar bookmark icon stays hidden until the idea is loaded, because
                // bookmark actions need _model.
                if (_model != null)
                {
                    FindViewById(Resource.Id.favorite_icon_toolbar).Visibility = ViewStates.Visible;
                }
            }
            else
            {
                if (_model != null)
                {
                    FindViewById(Resource.Id.favorite_icon_toolbar).Visibility = ViewStates.Gone;
                }
            }
        }

        // Changing _abColor's alpha redraws the toolbar background, which is that drawable. The
        // status bar gets _sbColor's colour with the same alpha. Elevation is 0 at full
        // transparency, so no shadow falls on the image, and 3 dp otherwise.
        private void SetBarAlpha(int alpha)
        {
            _abColor.Alpha = alpha;
            _sbColor.Alpha = alpha;
            SetStatusBarColor(_sbColor);

            if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
            {
                if (_appbar != null)
                {
                    _appbar.Elevation = alpha == 0 ? 0 : Utils.dpToPx(3);
                }
            }
        }

        // Setting the status bar colour needs API 21. Older devices keep their default bar.
        private void SetStatusBarColor(ColorDrawable colorDrawable)
        {
            if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
            {
                Window.SetStatusBarColor(colorDrawable.Color);
            }
        }
        // Fills the toolbar title from _model at the moment it fades in, and empties it after it
        // fades out.
        private void HandleToolbarTitleVisibility(float percentage)
        {
            if (percentage >= PERCENTAGE_TO_SHOW_TITLE_AT_TOOLBAR)
            {
                if (!_isTheTitleVisible)
                {
                    if (_model != null)
                        SetSupportSupportActionBarTitle(_model.title);

                    StartAlphaAnimation(_barTitle, ALPHA_ANIMATIONS_DURATION, ViewStates.Visible);
                    _isTheTitleVisible = true;
                }
            }
            else
            {
                if (_isTheTitleVisible)
                {
                    StartAlphaAnimation(_barTitle, ALPHA_ANIMATIONS_DURATION, ViewStates.Invisible);
                    _isTheTitleVisible = false;
                    SetSupportSupportActionBarTitle("");
                }
            }
        }

        // The visibility argument only picks the fade direction; the view's Visibility property is
        // never changed. FillAfter keeps the final alpha, so a faded view stays invisible but
        // still takes space.
        private void StartAlphaAnimation(View v, long duration, ViewStates visibility)
        {
            var alphaAnimation = (visibility == ViewStates.Visible)
                ? new AlphaAnimation(0f, 1f)
                : new AlphaAnimation(1f, 0f);

            alphaAnimation.Duration = duration;
            alphaAnimation.FillAfter = true;
            alphaAnimation.AnimationEnd += delegate { };

            v.StartAnimation(alphaAnimation);
        }

        private void HandleAlphaOnTitle(float percentage)
        {

            if (percentage >= PERCENTAGE_TO_HIDE_TITLE_DETAILS)
            {
                if (_isTheTitleContainerVisible)
                {
                    StartAlphaAnimation(_titleContainer, ALPHA_ANIMATIONS_DURATION, ViewStates.Invisible);
                    _isTheTitleContainerVisible = false;
                }
            }
            else
            {

                if (!_isTheTitleContainerVisible)
                {
                    StartAlphaAnimation(_titleContainer, ALPHA_ANIMATIONS_DURATION, ViewStates.Visible);
                    _isTheTitleContainerVisible = true;
                }
            }
        }

        // The share and toolbar bookmark icons start hidden; showData and OnAppBarOffsetChanged
        // reveal them once data exists. The adapter gets the list_header_idea layout, which
        // UpdateHeader later fills.
        private void InitViews()
        {
            _imageBookmark = FindViewById<ImageView>(Resource.Id.favorite_icon_toolbar);
            _imageBookmark.Visibility = ViewStates.Gone;
            _imageShare = FindViewById<ImageView>(Resource.Id.image_share);
            _imageShare.Visibility = ViewStates.Gone;
            _fab = FindViewById<FloatingActionButton>(Resource.Id.fab);
            _btnSendComment = FindViewById<ImageButton>(Resource.Id.comment_action);
            _btnUpdate = FindViewById<Button>(Resource.Id.updateLoad);
            _etComment = FindViewById<EditText>(Resource.Id.comment_edit);

            _barTitle = _toolbar.FindViewById<TextView>(Resource.Id.title);
            _title = FindViewById<TextView>(Resource.Id.ideaTitle);

            _animator = FindViewById<ViewAnimator>(Resource.Id.viewAnimator);
            _animator.DisplayedChild = PositionList;

            _sbBackground = FindViewById(Resource.Id.status_bar_background);

            _recyclerView = _animator.FindViewById<RecyclerView>(Resource.Id.recyclerView);
            LinearLayoutManager linearLayoutManager = new LinearLayoutManager(this);
            _recyclerView.SetLayoutManager(linearLayoutManager);
            _recyclerView.SetItemAnimator(new RecyclerItemAnimator());

            _adapter = new CommentsListAdapter(this, Resource.Layout.list_header_idea, this);
            _recyclerView.SetAdapter(_adapter);
            _titleContainer = FindViewById<LinearLayout>(Resource.Id.titleContainer);
        }

        // Focus, text, caret at the end, then the keyboard, so a reply prefix such as "Anna, " is
        // ready for typing after the comma.
        private void SetEditText(string text)
        {
            _etComment.RequestFocus();
            _etComment.Text = text;
            _etComment.SetSelection(text.Length);
            ShowKeyboard();
        }

        private void ShowKeyboard()
        {
            InputMethodManager inputMethodManager = (InputMethodManager)GetSystemService(InputMethodService);
            inputMethodManager.ShowSoftInput(_etComment, ShowFlags.Implicit);
        }

        // Ignored until the idea is loaded and while loading or error is shown. in_bookmarks is
        // flipped before the request, so the success callback reads the new state, and
        // ApiModelSuccessFailed flips it back. Any exception thrown here takes that same failure
        // path.
        private void SetBookmark(bool isBookmark)
        {
            if (_model == null)
                return;

            if (_animator.DisplayedChild != PositionList)
                return;

            showLoading();

            try
            {
                _model.in_bookmarks = isBookmark;
                if (isBookmark)
                {

                    _bookmarks.Add(this, _model.id);
                    Utils.sendEventToAnalytics(_model.id, "add_to_favorite",
                        "idea", "select_content");

                }
                else
                {
                    _bookmarks.Delete(this, _model.id);
                    Utils.sendEventToAnalytics(_model.id, "remove_from_favorite",
                        "idea", "select_content");
                }
            }
            catch (Exception e)
            {
                FirebaseCrash.Report(new Exception("Favorite action failed " + e.Message));
                ApiModelSuccessFailed("FavoriteFailed", this, null);
            }
        }

        // Keeps the toolbar icon and the FAB showing the same state.
        private void ShowBookmark(bool isBookmark)
        {
            if (isBookmark)
            {
                _imageBookmark.SetImageResource(Resource.Drawable.ic_idea_in_favorite);
                _fab.SetImageResource(Resource.Drawable.ic_idea_in_favorite);
            }
            else
            {
                _imageBookmark.SetImageResource(Resource.Drawable.ic_idea_add_in_favorite);
                _fab.SetImageResource(Resource.Drawable.ic_idea_add_in_favorite);
            }
        }

        // The "id" extra comes first. With no extra (0) and a link present, the id is parsed from
        // the URL. If that also gives 0, SplashActivity is started, and a presenter for id 0 is
        // still returned.
        private IdeaDetailsPresenter CreateNewPresenter()
        {
            int id = 0;
            if (Intent.Extras != null)
                id = Intent.Extras.GetInt("id");
            if (id == 0 && Intent.Data != null)
            {
                id = Utils.GetIdeaIdFromUrl(Intent.DataString);
                if (id == 0)
                {
                    Intent intent = new Intent(this, typeof(SplashActivity));
                    StartActivity(intent);
                }
            }
            return new IdeaDetailsPresenter(id);
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            // Stores the presenter so that restorePresenter in OnCreate can hand it back after
            // recreation.
            PresenterManager.getInstance().savePresenter(_ideaPresenter, outState);
        }

        // Skips unchanged text. A non-empty title takes focus only when something else holds it,
        // so typing in the comment box is never interrupted.
        private void SetSupportSupportActionBarTitle(string title)
        {
            if (_barTitle.Text.Equals(title))
                return;

            _barTitle.Text = title;
            if (title != "" && CurrentFocus != null && !CurrentFocus.Equals(_etComment))
                _barTitle.RequestFocus();
        }

        // Both the toolbar icon and the FAB toggle the current state; SetBookmark applies the
        // loaded and list-shown checks.
        private void OnBookmarkIconClick(object o, EventArgs e)
        {
            SetBookmark(!_model.in_bookmarks);
        }

        private void OnFabClick(object o, EventArgs e)
        {
            SetBookmark(!_model.in_bookmarks);
        }

        // Sharing needs a loaded idea and the list view. It passes the header image's current
        // drawable, which may still be the placeholder.
        private void OnShareClick(object o, EventArgs a)
        {
            if (_model == null)
                return;

            if (_animator.DisplayedChild != PositionList)
                return;

            Utils.shareIdea(
            this,
            _model.title,
            _model.url_to,
            FindViewById<ImageView>(Resource.Id.image).Drawable);
        }
        // Clears stored errors on both presenters before reloading. Only the idea is reloaded
        // here; comments follow when showData rebinds the comments presenter.
        private void OnUpdateClick(object o, EventArgs e)
        {
            _ideaPresenter.SetError(null);
            _commentsPresenter.SetError(null);
            _ideaPresenter.StartLoadData();
            showLoading();
        }
        private void OnSendCommentClick(object o, EventArgs e)
        {
            if (_etComment.Text != "")
            {
                Utils.HideKeyboard(this);
                // OnEvent returns false when the user is not logged in, so the typed text is kept
                // for a retry.
                if (OnEvent(EventName.SendComment, _etComment.Text.Trim()))
                    _etComment.Text = "";
            }
            else
            {
                Utils.showMessage(this, GetString(Resource.String.tx_write_comments));
                _etComment.RequestFocus();
            }
        }
        // Runs only while replying and only for edits starting inside the name prefix. With no
        // reply, f_name is null and the lifted comparison e.Start <= null is false. Once the
        // prefix is broken, the reply is dropped and what is left of the name, plus a following
        // comma, is removed.
        private void OnCommentTextChanged(object o, TextChangedEventArgs e)
        {
            string f_name = _answerComment?.f_name;

            if (e.Start <= f_name?.Length)
            {
                if (_etComment.Text.Length < f_name.Length ||
                    !_etComment.Text.Substring(0, f_name.Length).Equals(f_name))
                {
                    // Cleared before Text is reassigned. The assignment fires this handler again,
                    // and with f_name now null that call does nothing.
                    _answerComment = null;
                    int count = 0;
                    if (e.BeforeCount > e.AfterCount)
                    {
                        // Count is how long the damaged prefix is now. For example, with the name
                        // "Anna" (4) and one character deleted, count is 4 - 1 = 3; deleting more
                        // than the name leaves none of it, 0.
                        count = Math.Max(0, f_name.Length - (e.BeforeCount - e.AfterCount));
                    }
                    else
                    {
                        // For an insertion the damaged prefix grows by the inserted length. For
                        // example, with "Anna, hi" and "x" typed at index 2, count is 4 + 1 = 5;
                        // the character at 5 is ',', so 6 characters go and " hi" is left.
                        count = f_name.Length + (e.AfterCount - e.BeforeCount);
                    }
                    // If the text cannot hold the prefix plus at least one more character, the
                    // whole box is cleared, which also keeps ElementAt in range.
                    if (count + 1 > _etComment.Text.Length)
                    {
                        _etComment.Text = "";
                        return;
                    }

                    if (_etComment.Text.ElementAt(count).Equals(','))
                        count++;


                    _etComment.Text = _etComment.Text.Remove(0, count);


                }
            }
        }

        // The home arrow goes through OnBackPressed, so it also leaves fullscreen video first.
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == global::Android.Resource.Id.Home)
            {
                OnBackPressed();
            }
            return base.OnOptionsItemSelected(item);
        }
        public override void OnBackPressed()
        {
            if (IsVideoFullScreen)
            {
                HeaderViewHolder?.VideoPlayer?.SetFullscreen(false);
                return;
            }
            base.OnBackPressed();
        }

        // Every action except LoadComments requires login. It returns false when blocked or
        // rejected and true otherwise, and callers such as OnSendCommentClick rely on that result.
        public bool OnEvent(EventName eventName, object data, int position = -1)
        {
            if (!Utils.CheckLogin() && eventName != EventName.LoadComments)
            {
                UserManager.NotAccessed(this);
                return false;
            }
            switch (eventName)
            {
                case EventName.CommentLike:
                case EventName.CommentDislike:
                    Comment commentData = (Comment)data;
                    // Convert.ToBoolean and Convert.ToInt32 turn null into false and 0. A missing
                    // flag counts as not mine, and a missing previous rating allows both like and
                    // dislike.
                    if (!Convert.ToBoolean(commentData.is_mine_comment))
                    {
                        int action = Convert.ToInt32(commentData?.current_user_it_like?.id_action);
                        if (eventName.Equals(EventName.CommentLike))
                        {
                            // An id_action of 1 stops a new like, and 2 stops a new dislike, with
                            // the comment_is_blocked message.
                            if (action.Equals(1))
                            {
                                showMessage(GetString(Resource.String.comment_is_blocked));
                                return false;
                            }
                            _commentsPresenter.RatingComment(commentData.id, CommentRating.Like);
                            Utils.sendEventToAnalytics(
                                commentData.id,
                                "like_comment",
                                "comment",
                                "select_content");
                        }
                        else
                        {
                            if (action.Equals(2))
                            {
                                showMessage(GetString(Resource.String.comment_is_blocked));
                                return false;
                            }
                            _commentsPresenter.RatingComment(commentData.id, CommentRating.Dislike);
                            Utils.sendEventToAnalytics(
                                commentData.id,
                                "dislike_comment",
                                "comment",
                                "select_content");
                        }
                        showLoading();
                    }
                    else
                    {
                        showMessage(GetString(Resource.String.my_comment_is_blocked));
                    }
                    break;
                // The "Name, " format must stay in step with OnCommentTextChanged, which compares
                // the leading f_name and strips the comma after it.
                case EventName.Answer:

                    Comment answerData = (Comment)data;
                    _answerComment = answerData;
                    SetEditText(string.Format("{0}, ", answerData.f_name));
                    break;

                case EventName.SendComment:
                    string text = data.ToString();

                    // The parent id is the answered comment's id as a string, or null for a
                    // top-level comment. The reply target is cleared after sending.
                    _commentsPresenter.SendComments(text, _answerComment?.id.ToString());
                    Utils.sendEventToAnalytics(
                         _model.id,
                         "add_new_comment",
                         "comment",
                         "select_content");
                    _answerComment = null;
                    showLoading();
                    break;
                case EventName.DeleteComment:
                    Comment deleteCommentData = (Comment)data;
                    _commentsPresenter.DeleteComment(deleteCommentData.id);
                    showLoading();
                    break;

                case EventName.RestoreComment:
                    Comment restoreCommentData = (Comment)data;
                    _commentsPresenter.RestoreComment(restoreCommentData.id);
                    showLoading();
                    break;
                // Only rows flagged needLoader trigger a load. A child loader without a position
                // is rejected. Other positions are lowered by one (5 becomes 4, 0 stays 0) before
                // GetChildComments, while a top-level loader restarts the list load.
                case EventName.LoadComments:
                    Comment comment = (Comment)data;
                    if (comment.needLoader)
                    {
                        if (comment.isChild)
                        {
                            if (position == -1)
                                return false;

                            position = position == 0 ? position : position - 1;
                            _commentsPresenter.GetChildComments(position);

                        }
                        else
                            _commentsPresenter.StartLoadData();

                        showLoading();
                    }
                    break;

            }
            return true;
        }



        public void showEmpty()
        {

        }

        // The check avoids redundant switches. The switch itself goes through RunOnUiThread, so
        // the animator changes on the UI thread.
        public void showLoading()
        {
            if (_animator.DisplayedChild != PositionLoading)
                RunOnUiThread(() => _animator.DisplayedChild = PositionLoading);
        }

        public void showError()
        {
            if (_animator.DisplayedChild != PositionError)
                RunOnUiThread(() => _animator.DisplayedChild = PositionError);
        }

        // After the autoload_delay resource, load-more is re-enabled and a server error message is
        // shown. Independently, the error child is displayed.
        public void showUploadingError()
        {
            Action action = () =>
            {
                new Handler().PostDelayed(() =>
                {
                    _adapter.SetLoadingMoreEnabled(true);
                    Utils.showMessage(this, GetString(Resource.String.tx_server_exception_error));
                }, Resources.GetInteger(Resource.Integer.autoload_delay));
            };
            RunOnUiThread(action);

            if (_animator.DisplayedChild != PositionError)
                RunOnUiThread(() => _animator.DisplayedChild = PositionError);
        }

        // The header is updated and _model stored before the comments presenter is bound. Its
        // later showData call uses _model.title, author and image.
        public void showData(IdeaDetailsModel ideaDetails)
        {
            _adapter.UpdateHeader(ideaDetails);
            _model = ideaDetails;
            _commentsPresenter.BindView(this);
            LogViewContentEvent("idea_viewContent", _model.ToString(), _model.id.ToString(), "RUB", 0);
        }

        // Glide target that sets CenterCrop for both the placeholder and the loaded image. The
        // loaded resource is cast to BitmapDrawable.
        private class ImageGetterViewTarget : ViewTarget
        {
            public ImageGetterViewTarget(Object view) : base(view)
            {
            }

            public override void OnLoadStarted(Drawable placeholder)
            {
                base.OnLoadStarted(placeholder);

                ImageView imageView = (ImageView)View;
                imageView.SetScaleType(ImageView.ScaleType.CenterCrop);
                imageView.SetImageDrawable(placeholder);
            }

            public override void OnResourceReady(Object res, ITransition p1)
            {
                BitmapDrawable bmp = (BitmapDrawable)res;

                ImageView imageView = (ImageView)View;
                imageView.SetScaleType(ImageView.ScaleType.CenterCrop);
                imageView.SetImageDrawable(bmp);
            }
        }

        // Loads the header image with a fade-in transition and center crop, showing
        // team_default_image until the download finishes.
        private void ImageLoader(ImageView iv, string url)
        {
            Glide.With(this)
                   .Load(url)
                   .Transition(GenericTransitionOptions.With(Resource.Animation.fade_in))
                   .Apply(new RequestOptions()
                       .CenterCrop()
                       .Placeholder(AppCompatResources.GetDrawable(this, Resource.Drawable.team_default_image)))
                   .Into(new ImageGetterViewTarget(iv));
        }

        // The whole update runs on the UI thread. After a row-changing action, the list scrolls to
        // LastUpdatePos + 1, and the list child is shown.
        public void showData(List<Comment> items)
        {
            Action action = () =>
            {
                _adapter.UpdateData(items);
                // Save, Delete, Rating and Restore, the last four types, change a row in place.
                if (_commentsPresenter.LastActionType >= CommentTypes.Save && _commentsPresenter.LastUpdatePos != -1)
                {
                    _recyclerView.Post(() => _recyclerView.SmoothScrollToPosition(_commentsPresenter.LastUpdatePos + 1));
                }
                if (_animator.DisplayedChild != PositionList)
                    _animator.DisplayedChild = PositionList;

                // The first list fills the header views from _model, shows the share icon and
                // bookmark state, and expands the app bar 100 ms later.
                if (!_isDataLoad)
                {
                    FindViewById(Resource.Id.image_share).Visibility = ViewStates.Visible;
                    SetSupportSupportActionBarTitle(_model.title);
                    _title.Text = _model.title;
                    FindViewById<TextView>(Resource.Id.authorName).Text = _model.author_name + ", " + _model.date;
                    ImageLoader(FindViewById<ImageView>(Resource.Id.image), _model.image.album_big);

                    ShowBookmark(_model.in_bookmarks);


                    if (Build.VERSION.SdkInt >= BuildVersionCodes.Kitkat)
                    {
                        _appbar.PostDelayed(() => _appbar.SetExpanded(true, true), 100);
                    }
                    else
                    {
                        // Below API 19, the window is first sized to screen height minus one and
                        // full width, then the bar is expanded.
                        _etComment.Post(() =>
                        {
                            WindowManagerLayoutParams attributes = Window.Attributes;
                            attributes.X = 0;
                            attributes.Height = Utils.GetScreenHeight(this) - 1;
                            attributes.Width = Utils.GetScreenWidth(this);
                            attributes.Y = 0;
                            Window.Attributes = attributes;
                            _appbar.PostDelayed(() => _appbar.SetExpanded(true, true), 100);
                        });

                    }

                    _isDataLoad = true;
                }


            };
            RunOnUiThread(action);
        }

        public void showMessage(string text)
        {
            Utils.showMessage(this, text);
        }

        public RecyclerView getRecyclerView()
        {
            return _recyclerView;
        }

        // Always returns null.
        public object GetView()
        {
            return null;
        }

        // Returns to the list and shows an added or removed message for the already flipped
        // in_bookmarks state, then refreshes the icons. Errors go to App Center Crashes.
        public void ApiModelSuccessResult(object result, object modelSender, object lastResult)
        {
            Action action = () =>
            {
                try
                {
                    if (_animator.DisplayedChild != PositionList)
                        _animator.DisplayedChild = PositionList;
                    Utils.showMessage(this,
                        _model.in_bookmarks ? GetString(Resource.String.new_added_to_favorite) : GetString(Resource.String.new_favorite_remove));
                    ShowBookmark(_model.in_bookmarks);
                }
                catch (Exception e)
                {
                    Crashes.TrackError(e);
                }
            };
            RunOnUiThread(action);
        }

        // Sends the Facebook app event fb_mobile_content_view, with the price as its value and the
        // content type, data, id and currency as parameters. showData calls it with "RUB" and 0.
        public void LogViewContentEvent(string contentType, string contentData, string contentId, string currency, double price)
        {
            Console.WriteLine("aaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa" + contentData + "iiiiiiiid" + contentId);
            var parameters = new Android.OS.Bundle();
            parameters.PutString("fb_content_type", contentType);
            parameters.PutString("fb_content", contentData);
            parameters.PutString("fb_content_id", contentId);
            parameters.PutString("fb_currency", currency);
            logger.LogEvent("fb_mobile_content_view", price, parameters);
        }
        // Reverts the optimistic toggle from SetBookmark, shows the error child and redraws the
        // icons. Exceptions, such as one caused by a null _model, go to App Center Crashes.
        public void ApiModelSuccessFailed(object error, object modelSender, object lastResult)
        {
            try
            {
                Utils.showMessage(this, GetString(Resource.String.new_error_message));
                _model.in_bookmarks = !_model.in_bookmarks;
                showError();
                ShowBookmark(_model.in_bookmarks);
            }
            catch (Exception e)
            {
                Crashes.TrackError(e);
            }
        }
    }
}
