/*
 * Binds one comment to a recycler row and turns taps into listener events. fill writes author,
 * body, date, rating and like/dislike icons, sizes the avatar by reply depth, loads it with Glide,
 * and registers this holder as click and long-click listener on the child views. A comment with
 * id_status 2 shows its HTML body with clickable links, while any other status shows a replacement
 * text at half opacity and ignores like and dislike. A long press on the user's own comment swaps
 * the comment layer for an actions layer with delete or restore and cancel, and both buttons swap
 * back. Every event is sent with position -1.
 */
using Android.Content;
using Android.OS;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Text.Method;
using Android.Text.Util;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using static Cytalio.Models.Api.Comments;
using System;
using System.Linq;
using System.Text;

namespace Cytalio.Droid.Viewholders
{
    class IdeaCommentsViewHolder : RecyclerView.ViewHolder, IFillable<CommentsData.Comment>, View.IOnClickListener, View.IOnLongClickListener
    {
        Context ctx;
        View view;
        /// <summary>mListener - слушатель.</summary>
        /// <value>Слушатель.</value>
        /// <remarks>mListener - слушатель.</remarks>
        IOnEventListener mListener;
        /// <summary>
        /// Лайк.
        /// </summary>
        ImageView mImageLike;
        /// <summary>
        /// Дизлайк.
        /// </summary>
        ImageView mImageDislike;
        /// <summary>
        /// Имя коммента.
        /// </summary>
        TextView mTvTitle;
        /// <summary>
        /// Текст коммента.
        /// </summary>
        TextView mTvText;
        /// <summary>
        /// Отправить ответ.
        /// </summary>
        TextView mTvAnswer;
        /// <summary>
        /// Текст коммента (дата).
        /// </summary>
        TextView mTvDate;
        /// <summary>
        /// Рейтинг коммента.
        /// </summary>
        TextView mTvRating;
        /// <summary>
        /// Cancel and action buttons that live in the actions layer shown by a long press.
        /// </summary>
        TextView _tvCancel;
        TextView _tvAction;
        /// <summary>
        /// The actions layer and comment layer are shown alternately: OnLongClick shows the first
        /// and hides the second, and cancel or action reverses that.
        /// </summary>
        LinearLayout _actionsLayer;
        RelativeLayout _commentLayer;

        /// <summary>mModel - модель Комментария.</summary>
        /// <value>Модель Комментария.</value>
        /// <remarks>mModel - модель Комментария.</remarks>
        CommentsData.Comment mModel;
        /// <summary>
        /// One animation instance per holder, started on every tapped button; the cancel branch
        /// also hooks its end event.
        /// </summary>
        Animation animScale;
        Android.Content.Res.ColorStateList _colorLinks;

        public IdeaCommentsViewHolder(View itemView, Context ctx, IOnEventListener listener) : base(itemView)
        {
            this.ctx = ctx;
            this.view = itemView;
            this.mListener = listener;
            // Child views are looked up once here so fill, which runs on every rebind, reuses
            // them.
            InitViews(view);
            animScale = AnimationUtils.LoadAnimation(ctx, Resource.Animation.shake_little);
        }

        private void InitViews(View view)
        {
            mImageLike = view.FindViewById<ImageView>(Resource.Id.image_like);
            mImageDislike = view.FindViewById<ImageView>(Resource.Id.image_dislike);
            mTvAnswer = view.FindViewById<TextView>(Resource.Id.tv_answer);
            mTvTitle = view.FindViewById<TextView>(Resource.Id.tv_comment_title);
            mTvText = view.FindViewById<TextView>(Resource.Id.tv_comment_text);
            mTvDate = view.FindViewById<TextView>(Resource.Id.tv_comment_date);
            mTvRating = view.FindViewById<TextView>(Resource.Id.tv_comment_rating);
            _actionsLayer = view.FindViewById<LinearLayout>(Resource.Id.ll_layer);
            _commentLayer = view.FindViewById<RelativeLayout>(Resource.Id.layer_comment);
            _tvCancel = view.FindViewById<TextView>(Resource.Id.tv_cancel);
            _tvAction = view.FindViewById<TextView>(Resource.Id.tv_action);
        }
        /// <summary>fill - заполнение данными.</summary>
        /// <param name="model">Модель Комментария.</param>
        /// <remarks>fill - заполнение данными.</remarks>
        public void fill(CommentsData.Comment model)
        {
            // A row flagged needLoader clears mModel and leaves the views as they were from any
            // earlier bind.
            if (model.needLoader)
            {
                mModel = null;
                return;
            }
            mModel = model;
            mTvTitle.Text = model.AuthorFullName;
            // Status 2 marks a comment whose body is shown; any other status shows the delete_text
            // string instead.
            if (model.id_status == 2)
            {
                Linkify.AddLinks(mTvText, MatchOptions.All);
                mTvText.LinksClickable = true;
                // The color state list has a single empty state set, which matches every state, so
                // links keep the Accent color whether pressed, focused or idle.
                mTvText.SetLinkTextColor(new Android.Content.Res.ColorStateList(
                new int[][] { new int[]{} },
                new int[] { ContextCompat.GetColor(ctx, Resource.Color.Accent) }));

                // LinkMovementMethod is what routes taps on link spans to their targets.
                mTvText.MovementMethod = LinkMovementMethod.Instance;
                mTvText.TextFormatted = fromHtml(model.body);
                // Alpha is reset on both branches because holders are recycled, so a dimmed row
                // reused for a visible comment would otherwise stay at 0.5.
                view.Alpha = 1.0f;
            }
            else
            {
                mTvText.Text = ctx.GetString(Resource.String.delete_text);
                view.Alpha = 0.5f;
            }
            mTvDate.Text = model.created_at_format;
            // Formats the rating as a string, for example 12 becomes "12".
            mTvRating.Text = String.Format("{0}", model.Rating);
            // id_action 1 shows a selected like and 2 a selected dislike, both only for visible
            // comments; for example id_action 2 with status 2 gives a plain like and a red
            // dislike. Every branch sets both icons so a recycled row loses its old state.
            if (model.current_user_it_like.id_action == 1 && mModel.id_status == 2)
            {
                mImageLike.SetImageResource(Resource.Mipmap.like_touch_red);
                mImageDislike.SetImageResource(Resource.Mipmap.dislike_notouch_red);
            }
            else if (model.current_user_it_like.id_action == 2 && mModel.id_status == 2)
            {
                mImageLike.SetImageResource(Resource.Mipmap.like_notouch);
                mImageDislike.SetImageResource(Resource.Mipmap.dislike_touch_red);
            }
            else
            {
                mImageDislike.SetImageResource(Resource.Mipmap.dislike_notouch_red);
                mImageLike.SetImageResource(Resource.Mipmap.like_notouch);
            }
            // Listeners are set again on each bind, which replaces the previous ones instead of
            // stacking them.
            mImageDislike.SetOnClickListener(this);
            mImageLike.SetOnClickListener(this);
            mTvAnswer.SetOnClickListener(this);
            _commentLayer.SetOnLongClickListener(this);
            _tvAction.SetOnClickListener(this);
            _tvCancel.SetOnClickListener(this);
            // Avatar sizing and loading sit in a try so a failure is only logged under tag "VH"
            // and the rest of the row stays bound.
            try
            {
                var ivImage = view.FindViewById<ImageView>(Resource.Id.image_users);
                var layoutParams = new RelativeLayout.LayoutParams(ivImage.LayoutParameters);
                // Replies (depth above 0) get a 35 dp avatar indented 55 dp, and top-level
                // comments a 50 dp avatar at 5 dp; dpToPx turns these into pixels.
                if (model.depth > 0)
                {
                    layoutParams.LeftMargin = Tools.Utils.dpToPx(55); //отступ слева
                    layoutParams.Width = Tools.Utils.dpToPx(35); //ширина
                    layoutParams.Height = Tools.Utils.dpToPx(35); //высота
                }
                else
                {
                    layoutParams.LeftMargin = Tools.Utils.dpToPx(5); //отступ слева
                    layoutParams.Width = Tools.Utils.dpToPx(50); //ширина
                    layoutParams.Height = Tools.Utils.dpToPx(50); //высота
                }
                ivImage.LayoutParameters = layoutParams;
                // Shows ic_user until the image at img_url loads, then crops it to a circle.
                Com.Bumptech.Glide.Glide.With(ctx).Load(model.img_url).Apply(new Com.Bumptech.Glide.Request.RequestOptions().Placeholder(Resource.Mipmap.ic_user).CircleCrop()).Into(ivImage);
            }
            catch (Exception ex)
            {
                Android.Util.Log.Debug("VH", ex.Message);
            }
        }
        /// <summary>
        /// Parses an HTML string into styled text. From API level N the overload with flags is used
        /// in legacy mode, and earlier versions use the single-argument overload, so parsing stays
        /// in legacy mode on both sides.
        /// </summary>
        public static ISpanned fromHtml(string html)
        {
            ISpanned result;
            if (Android.OS.Build.VERSION.SdkInt >= BuildVersionCodes.N)
            {
                result = Html.FromHtml(html, FromHtmlOptions.ModeLegacy);
            }
            else
            {
                result = Html.FromHtml(html);
            }
            return result;
        }
        /// <summary>OnClick - нажатие на кнопку.</summary>
        /// <param name="v">.</param>
        /// <remarks>OnClick - нажатие на кнопку.</remarks>
        public void OnClick(View v)
        {
            // Without a listener, taps do nothing at all, not even the animation.
            if (mListener != null)
            {
                switch (v.Id)
                {
                    case Resource.Id.tv_answer:
                        {
                            v.StartAnimation(animScale);
                            // Answer is sent for a comment of any status, unlike like and dislike.
                            mListener.OnEvent(EventName.Answer, mModel, -1);
                            break;
                        }
                    case Resource.Id.image_dislike:
                        {
                            // Like and dislike only fire for visible comments; taps on other
                            // statuses are ignored.
                            if (mModel.id_status == 2)
                            {
                                v.StartAnimation(animScale);
                                mListener.OnEvent(EventName.CommentDislike, mModel, -1);
                            }
                            break;
                        }
                    case Resource.Id.image_like:
                        {
                            if (mModel.id_status == 2)
                            {
                                v.StartAnimation(animScale);
                                mListener.OnEvent(EventName.CommentLike, mModel, -1);
                            }
                            break;
                        }
                    case Resource.Id.tv_cancel:
                        {
                            v.StartAnimation(animScale);
                            // The handler removes itself, so it runs on this end of the shared
                            // animation only.
                            EventHandler<Animation.AnimationEndEventArgs> hideLayer = null;
                            // The swap back waits until the shake ends, so the button's animation
                            // plays before the layer disappears.
                            hideLayer = (o, e) => {
                                animScale.AnimationEnd -= hideLayer;
                                _actionsLayer.Visibility = ViewStates.Gone;
                                _commentLayer.Visibility = ViewStates.Visible;
                            };
                            animScale.AnimationEnd += hideLayer;
                            break;
                        }
                    case Resource.Id.tv_action:
                        {
                            v.StartAnimation(animScale);
                            // The action deletes a visible comment and restores any other, using
                            // the same status test that OnLongClick used to choose the label.
                            if (mModel.id_status == 2)
                            {
                                mListener.OnEvent(EventName.DeleteComment, mModel, -1);
                            }
                            else
                            {
                                mListener.OnEvent(EventName.RestoreComment, mModel, -1);
                            }
                            // Unlike cancel, the action swaps the layers back at once without
                            // waiting for the animation.
                            _actionsLayer.Visibility = ViewStates.Gone;
                            _commentLayer.Visibility = ViewStates.Visible;
                            break;
                        }


                }

            }
        }

        /// <summary>
        /// Opens the actions layer only for the user's own comments, with the label chosen by
        /// status.
        /// </summary>
        public bool OnLongClick(View v)
        {
            // is_mine_comment goes through Convert.ToBoolean, so its stored form is turned into a
            // bool first.
            if (Convert.ToBoolean(mModel.is_mine_comment))
            {
                if (mModel.id_status == 2)
                {
                    _tvAction.Text = ctx.GetString(Resource.String.delete_comment);
                }
                else
                {
                    _tvAction.Text = ctx.GetString(Resource.String.restore_comment);
                }
                // The actions layer takes the comment layer's measured height so the row keeps its
                // size when the two swap; the cast requires FrameLayout parameters.
                var layoutParams = (FrameLayout.LayoutParams)_actionsLayer.LayoutParameters;
                layoutParams.Height = _commentLayer.MeasuredHeight;
                _actionsLayer.LayoutParameters = layoutParams;
                _actionsLayer.Visibility = ViewStates.Visible;
                _commentLayer.Visibility = ViewStates.Gone;
            }
            // Returns true for every comment, so the long press is consumed even when no actions
            // are shown.
            return true;
        }
    }
}
