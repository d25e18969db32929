/*
 * Binds one idea summary card. fill writes the bold black title, the description, three counters
 * and a cropped image into views that the constructor looks up once. A counter's container is
 * hidden when its count is zero. A like or dislike thumb turns green or brown only when cur_user
 * matches it. A model with id 0 stops fill right after IdeaId is recorded, leaving the views as
 * they were.
 */
using Android.Content;
using Android.Graphics;
using Android.Support.V7.Content.Res;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using Cytalio.Models.Api;
using Com.Bumptech.Glide;
using Com.Bumptech.Glide.Load;
using Com.Bumptech.Glide.Load.Resource.Bitmap;
using Com.Bumptech.Glide.Request;
using System;
using Android.Runtime;
using Android.Util;
using Cytalio.Droid.Activities;
using Cytalio.Droid.Adapters;
using Cytalio.Droid.Ui;
using Cytalio.Droid.Tools;
using Newtonsoft.Json.Linq;
using RecyclerView = Android.Support.V7.Widget.RecyclerView;
using Android.Support.V4.View;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Java.Lang;
using Android.Support.V4.Content;

namespace Cytalio.Droid.Viewholders
{
	class IdeaViewHolder : RecyclerView.ViewHolder, IFillable<IdeaDataModel>
	{
		const int TextMaxLines = 5;
		View view;
		Context ctx;
		public int IdeaId { get; set; }
		public View ideaView;
		private View viewBackground;

		private readonly LinearLayout _llLikeContainer;
		private readonly ImageView _ivLike;
		private readonly TextView _tvLikeCount;

		private readonly LinearLayout _llDislikeContainer;
		private readonly ImageView _ivDislike;
		private readonly TextView _tvDislikeCount;

		private readonly LinearLayout _llCommentsContainer;
		private readonly TextView _tvCommentsCount;

		private readonly Color _clrGray;
		private readonly Color _clrGreen;
		private readonly Color _clrBrown;

		private readonly TextView _tvTitle;
		private readonly TextView _tvDesc;

		private readonly ImageView _ivImage;

		/// <summary>
		/// Resolves every child view and the three colours once, so each fill only sets values.
		/// </summary>
		public IdeaViewHolder(View itemView, Context ctx) : base(itemView)
		{
			this.view = itemView;

			this.ideaView = view.FindViewById(Resource.Id.clPostHolder);
			//OR similar ID to be able to setOnClickListener to the Layout
			this.viewBackground = view.FindViewById(Resource.Id.view_background);

			this._ivLike = view.FindViewById<ImageView>(Resource.Id.ivLike);
			this._tvLikeCount = view.FindViewById<TextView>(Resource.Id.tvLikeCount);
			this._llLikeContainer = view.FindViewById<LinearLayout>(Resource.Id.llLikeContainer);

			this._ivDislike = view.FindViewById<ImageView>(Resource.Id.ivDislike);
			this._tvDislikeCount = view.FindViewById<TextView>(Resource.Id.tvDislikeCount);
			this._llDislikeContainer = view.FindViewById<LinearLayout>(Resource.Id.llDislikeContainer);

			this._tvCommentsCount = view.FindViewById<TextView>(Resource.Id.tvCommentsCount);
			this._llCommentsContainer = view.FindViewById<LinearLayout>(Resource.Id.llCommentsContainer);

			this._clrGray = ctx.Resources.GetColor(Resource.Color.gray);
			this._clrGreen = ctx.Resources.GetColor(Resource.Color.green);
			this._clrBrown = ctx.Resources.GetColor(Resource.Color.brown);

			this._tvTitle = (TextView)view.FindViewById(Resource.Id.tvTitle);
			this._tvDesc = (TextView)view.FindViewById(Resource.Id.tvDesc);

			this._ivImage = (ImageView)view.FindViewById(Resource.Id.ivImage);

			this.ctx = ctx;
		}
		/// <summary>
		/// IdeaId is stored before the zero check, so it holds the id even for a model that changes
		/// nothing else.
		/// </summary>
		public void fill(IdeaDataModel model)
		{
			IdeaId = model.id;
			System.Console.WriteLine("FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFF");
			System.Console.WriteLine(model.id);
			if(IdeaId == 0)
			{
				return;
			}


			// Both spans cover the whole title, from 0 to its length, with inclusive ends; an
			// empty title gets empty spans.
			ISpannable titleSS = SpannableFactory.Instance.NewSpannable(model.title);
			titleSS.SetSpan(new StyleSpan(TypefaceStyle.Bold), 0, model.title.Length, SpanTypes.InclusiveInclusive);
			titleSS.SetSpan(new ForegroundColorSpan(Color.Black), 0, model.title.Length, SpanTypes.InclusiveInclusive);
			_tvTitle.TextFormatted = titleSS;
			_tvDesc.Text = model.desc;

			// A count of zero hides the like container, so only positive counts are shown. A null
			// cur_user counts as no vote and keeps the thumb gray.
			if (model.likes > 0)
			{
				_llLikeContainer.Visibility = ViewStates.Visible;

				if (model.cur_user != null && model.cur_user.Equals("like"))
				{
					_ivLike.SetImageResource(Resource.Drawable.ic_thumb_up_green_24dp);
					_tvLikeCount.SetTextColor(_clrGreen);
				}
				else
				{
					_ivLike.SetImageResource(Resource.Drawable.ic_thumb_up_gray_24dp);
					_tvLikeCount.SetTextColor(_clrGray);
				}

				_tvLikeCount.Text = model.likes.ToString();
			}
			else
			{
				_llLikeContainer.Visibility = ViewStates.Gone;
			}

			// Same pattern for dislikes, with brown marking the user's own dislike.
			if (model.dislikes > 0)
			{
				_llDislikeContainer.Visibility = ViewStates.Visible;

				if (model.cur_user != null && model.cur_user.Equals("dislike"))
				{
					_ivDislike.SetImageResource(Resource.Drawable.ic_thumb_down_brown_24dp);
					_tvDislikeCount.SetTextColor(_clrBrown);
				}
				else
				{
					_ivDislike.SetImageResource(Resource.Drawable.ic_thumb_down_gray_24dp);
					_tvDislikeCount.SetTextColor(_clrGray);
				}

				_tvDislikeCount.Text = model.dislikes.ToString();
			}
			else
			{
				_llDislikeContainer.Visibility = ViewStates.Gone;
			}

			// Comments carry no per-user state, so their count is always gray.
			if (model.comments_count > 0)
			{
				_llCommentsContainer.Visibility = ViewStates.Visible;

				_tvCommentsCount.SetTextColor(_clrGray);

				_tvCommentsCount.Text = model.comments_count.ToString();
			}
			else
			{
				_llCommentsContainer.Visibility = ViewStates.Gone;
			}

			// Loads album_crop with a fade-in and the large placeholder while loading. It applies
			// a centre crop, then RoundedCorners built with 20.
			Glide.With(ctx).Load(model.image.album_crop).Transition(GenericTransitionOptions.With(Resource.Animation.abc_fade_in)).Apply(new RequestOptions().Placeholder(AppCompatResources.GetDrawable(ctx, Resource.Drawable.img_placeholder_large)).Transforms(new CenterCrop(), new RoundedCorners(ctx, 20))).Into(_ivImage);
		}
	}
}
