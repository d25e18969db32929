/*
 * Renders the full view of one idea and handles voting on it. fill reads the model once and shows
 * the like and dislike counts. It wires both thumb containers to the shared static Vote and
 * inflates one view per content section into llIdeaContainer, choosing the layout by each
 * section's name. This holder is Vote's OutDataSource, and its success and failure callbacks
 * either redraw the thumbs through SetGrade or roll the vote back to shownVote, both on the UI
 * thread. A video section attaches a YouTube fragment that calls back into OnInitializationSuccess
 * to cue the stored link, and fullscreen changes are copied to the hosting IdeaDetailsActivity2.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Text;
using Android.Text.Method;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using Cytalio.Droid.Activities;
using Cytalio.Droid.Adapters;
using Cytalio.Droid.Ui;
using Cytalio.Droid.Tools;
using Cytalio.Interfaces;
using Cytalio.Models.Api;
using Com.Bumptech.Glide;
using Com.Bumptech.Glide.Load;
using Com.Bumptech.Glide.Load.Resource.Bitmap;
using Com.Bumptech.Glide.Request;
using Com.Google.Android.Youtube.Player;
using Newtonsoft.Json.Linq;
using RecyclerView = Android.Support.V7.Widget.RecyclerView;
using Android.Support.V7.Widget;
using Android.Support.V4.View;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Java.Lang;
using Android.Support.V7.Content.Res;
using Android.Support.V4.Content;
using Android.OS;

namespace Cytalio.Droid.Viewholders
{
    /// <summary>
    /// IApiModelDataSource lets the static Vote report results to this holder. The two YouTube
    /// listener interfaces let the fragment created in fill call back here.
    /// </summary>
    public class IdeaDetailsViewHolder : RecyclerView.ViewHolder, IFillable<IdeaDetailsModel>, IApiModelDataSource, 
												 IYouTubePlayerOnInitializedListener, IYouTubePlayerOnFullscreenListener
	{
		View view;

		#region Идея голоса

		/// <summary>
		/// Static, so all holders share one Vote. Each constructor replaces it with a fresh
		/// instance whose OutDataSource is the newest holder, and the click handlers, SetGrade and
		/// both callbacks all read and write the same votes state.
		/// </summary>
		public static Vote Vote { get; set; }
		// The vote the thumbs show, which a failed vote falls back to.
		private Votes shownVote = Votes.Null;

		private ImageView _ivLike;
		private ImageView _ivDislike;

		TextView _tvLike;
		TextView _tvDislike;

		/// <summary>
		/// Loaded once in the constructor and played on whichever thumb container is tapped, even
		/// when the tap is then ignored because the vote is unchanged.
		/// </summary>
		Animation animScale;

		#endregion

		#region Видео

		/// <summary>
		/// Set in the video case of fill, either to the fragment already registered under its tag
		/// or to a new instance.
		/// </summary>
		YouTubePlayerSupportFragment youTubeFragment;

		/// <summary>
		/// Assigned only in OnInitializationSuccess, so it stays null until the player is ready.
		/// </summary>
		public IYouTubePlayer VideoPlayer;
		public string YoutubeLink { get; set; }
		/// <summary>
		/// Copy of the last fullscreen state reported through OnFullscreen.
		/// </summary>
		bool IsVideoFullScreen;

		#endregion

		private Context ctx;
		/// <summary>
		/// Set by the first non-null fill and never cleared, so it also acts as the guard that
		/// turns later fill calls into no-ops. SetGrade reads its counts and cur_user.
		/// </summary>
		private IdeaDataModel model;

		//имена всех секций
		private const string NAME_TEXT = "text";
		/// <summary>
		/// fill matches these section names against IdeaDetail.name. A section whose name matches
		/// none of them is skipped and adds no view.
		/// </summary>
		private const string NAME_TEXT_IMAGE = "text_image";
		private const string NAME_TEXT_GRAY = "text_gray";
		private const string NAME_KEY_TEXT = "key_text";

		private const string NAME_HEAD = "head";
		private const string NAME_SUBHEAD = "subhead";
		private const string NAME_PHOTO = "photo";
		private const string NAME_VIDEO = "video";
		private const string NAME_QUOTE = "quote";
		private const string NAME_GIF = "gif";
		private const string NAME_FILE = "file";
		private const string NAME_LINKS = "links";
		private const string NAME_SPEECH = "speech";
		private const string NAME_DIV_DASHED = "div_dashed";
		private const string NAME_DIV_DOTS = "div_dots";
		private const string NAME_DIV_LINE = "div_line";

		/// <summary>
		/// Looks up the thumbs once and registers this holder with the activity; the cast throws if
		/// ctx is any other type. It then resets the shared Vote to Null with this holder as its
		/// result sink, and fill later sets the real vote from the model.
		/// </summary>
		public IdeaDetailsViewHolder(Android.Views.View view, Context ctx, IYouTubePlayerOnInitializedListener listener) : base(view)
		{
			this.view = view;

			_ivLike = view.FindViewById<ImageView>(Resource.Id.ivLike);
			_ivDislike = view.FindViewById<ImageView>(Resource.Id.ivDislike);

			_tvLike = (TextView)view.FindViewById(Resource.Id.tvLike);
			_tvDislike = (TextView)view.FindViewById(Resource.Id.tvDislike);

			this.ctx = ctx;
			((IdeaDetailsActivity2)this.ctx).HeaderViewHolder = this;

			Vote = new Vote();
			Vote.OutDataSource = this;
			Vote.votes = Votes.Null;

			animScale = AnimationUtils.LoadAnimation(ctx, Resource.Animation.scale_anim);
		}
		/// <summary>
		/// Fills at most once: a null model or a second call returns at once, so the click handlers
		/// are attached only once per holder. Sections arrive as a list of detail models, each
		/// holding an ordered list, and are rendered in that order, except that runs of consecutive
		/// file or links sections merge into one view. An OutOfMemoryException during rendering
		/// stops it, signals low memory to the activity and shows the activity's error state.
		/// </summary>
		public void fill(IdeaDetailsModel model)
		{
			if(model == null)
			{
				return;
			}
			if (this.model != null)
			{
				return;
			}
			this.model = model;

			try
			{
				//------------------------ ДАННЫЕ ------------------------------
				if (model.cur_user.Equals(""))
				{
					//считать лайки и дизлайки
					((TextView)view.FindViewById(Resource.Id.tvLike)).Text = string.Format(ctx.GetString(Resource.String.thumbs_up), model.likes.ToString());
					((TextView)view.FindViewById(Resource.Id.tvDislike)).Text = string.Format(ctx.GetString(Resource.String.thumbs_down), model.dislikes.ToString());

					// With an empty cur_user, both thumbs stay gray and the counts above are shown
					// exactly as the model gives them.
					_ivLike.SetImageResource(Resource.Drawable.ic_thumb_up_gray_24dp);
					_ivDislike.SetImageResource(Resource.Drawable.ic_thumb_down_gray_24dp);
				}
				else
				{
					//проверить текущий голос
					if (model.cur_user.Equals("like"))
					{
						//лайкнули до этого, текущий статус LIKED
						Vote.votes = Votes.Like;
					}
					else
					{
						//дизлайкнули, скорее всего
						Vote.votes = Votes.Dislike;
					}

					// Any non-empty cur_user other than "like" is treated as a dislike here, and
					// SetGrade then colours the matching thumb.
					SetGrade();
				}



				// A tap while the shared vote is already Like only plays the animation. If
				// Vote.Like returns false, the vote resets to Null and the UserManager prompt
				// appears. The thumbs themselves change only when ApiModelSuccessResult calls
				// SetGrade.
				view.FindViewById(Resource.Id.llLikeContainer).Click += (sender, eventArgs) =>
				{
					((View)sender).StartAnimation(animScale);

					//нельзя лайкнуть, если уже лайкнули!
					if (Vote.votes == Votes.Like)
					{
						return;
					}

					//если не получилось поставить лайк, то сделать неактивным
					if (!Vote.Like(model.id))
					{
						//сеть недоступна
						Vote.votes = Votes.Null;
						UserManager.NotAccessed(ctx as FragmentActivity);
					}
				};

				// Same flow as the like handler, for dislikes.
				view.FindViewById(Resource.Id.llDislikeContainer).Click += (sender, eventArgs) =>
				{
					((View)sender).StartAnimation(animScale);

					if (Vote.votes == Votes.Dislike)
					{
						return;
					}

					if (!Vote.Dislike(model.id))
					{
						//сеть недоступна
						Vote.votes = Votes.Null;
						UserManager.NotAccessed(ctx as FragmentActivity);
					}
				};

				//------------------- ЗАПОЛНЯЕМ -------------------------------------
				//--------- остальные отображения ---------------
				LinearLayout llContainer = (LinearLayout)view.FindViewById(Resource.Id.llIdeaContainer);
				// Cleared first, so the container holds only the sections added below.
				llContainer.RemoveAllViews();

				foreach (IdeaDetailModel ideaDetailModel in model.ideaDetailModels)
				{
					// Reused for each section's inflated view; the file, links and video cases
					// also use other locals.
					View view = null;

					// The file and links cases also advance i while they consume a run of
					// same-named sections. At the first different section they step i back by one,
					// so this loop's i++ lands on it.
					for (int i = 0; i < ideaDetailModel.ideaDetails.Count; i++)
					{
						IdeaDetail ideaDetail = ideaDetailModel.ideaDetails.ElementAt(i);
						switch (ideaDetail.name)
						{
							case NAME_TEXT:
								// Each entry of the section's dictionary becomes its own view,
								// added in the dictionary's enumeration order.
								foreach (var currentItem in (Dictionary<string, object>)ideaDetail.value)
								{
									object item = currentItem.Value;
									if (currentItem.Key.Contains("li"))
									{
										//if the key contains lists, use the bullets along with the listed text
										view = LayoutInflater.From(ctx).Inflate(Resource.Layout.idea_text, null);
									}
									else
									{
										//if the key does not contain lists, dont display the bullets
										view = LayoutInflater.From(ctx).Inflate(Resource.Layout.idea_text_n, null);
									}
									((TextView)view.FindViewById(Resource.Id.tvIdeaText)).Text = item.ToString();
									llContainer.AddView(view);
								}
								break;
							// Head and subhead sections likewise add one view per entry and differ
							// only in layout.
							case NAME_HEAD:
								foreach (var currentItem in (Dictionary<string, object>)ideaDetail.value)
								{
									view = LayoutInflater.From(ctx).Inflate(Resource.Layout.idea_head, null);
									((TextView)view.FindViewById(Resource.Id.tvIdeaText)).Text = currentItem.Value.ToString();
									llContainer.AddView(view);
								}
								break;

							case NAME_SUBHEAD:
								foreach (var currentItem in (Dictionary<string, object>)ideaDetail.value)
								{
									view = LayoutInflater.From(ctx).Inflate(Resource.Layout.idea_subhead, null);
									((TextView)view.FindViewById(Resource.Id.tvIdeaText)).Text = currentItem.Value.ToString();
									llContainer.AddView(view);
								}
								break;

							case NAME_PHOTO:
								view = LayoutInflater.From(ctx).Inflate(Resource.Layout.idea_image, null);
								// The first dictionary entry's value is taken as the image URL;
								// any further entries are ignored for photos and gifs.
								Glide.With(ctx).Load(
																((Dictionary<string, object>)ideaDetail.value).ElementAt(0).Value.ToString()
								).Apply(new RequestOptions().Placeholder(Resource.Drawable.image_placeholder).CenterInside()).Into(
									(ImageView)view.FindViewById(Resource.Id.ivIdeaImage)
								);
								llContainer.AddView(view);
								break;

							case NAME_GIF:
								view = LayoutInflater.From(ctx).Inflate(Resource.Layout.idea_gif, null);
								// GIFs load without the placeholder and CenterInside options that
								// the photo case applies.
								Glide.With(ctx).Load(
																((Dictionary<string, object>)ideaDetail.value).ElementAt(0).Value.ToString()
								).Into(
									(ImageView)view.FindViewById(Resource.Id.ivIdeaImage)
								);
								llContainer.AddView(view);
								break;

							case NAME_TEXT_IMAGE:
								view = LayoutInflater.From(ctx).Inflate(Resource.Layout.idea_image, null);
								// The first entry is the image URL. Entries from index 1 on, then
								// every description item, are stacked as WhiteSmoke text views,
								// which CreateTextView draws with a shadow. For example, three
								// entries and no description give the image plus two text lines.
								Glide.With(ctx).Load(
			
									((Dictionary<string, object>)ideaDetail.value).ElementAt(0).Value.ToString()
								).Apply(new RequestOptions().Placeholder(Resource.Drawable.image_placeholder).CenterInside()).Into(
									(ImageView)view.FindViewById(Resource.Id.ivIdeaImage)
								);
								LinearLayout textsStackContainer = (LinearLayout)view.FindViewById(Resource.Id.llTextStackContainer);

								if (((Dictionary<string, object>)ideaDetail.value).Count > 1)
								{
									for (int count = 1; count < ((Dictionary<string, object>)ideaDetail.value).Count; count++)
									{
										textsStackContainer.AddView(
											CreateTextView(ctx,
			
											((Dictionary<string, object>)ideaDetail.value).ElementAt(count).Value.ToString(),
																					Color.WhiteSmoke)
										);
									}
								}
								foreach (var item in ideaDetail.description)
								{
									textsStackContainer.AddView(
												  CreateTextView(ctx, item.ToString(), Color.WhiteSmoke)
									);
								}

								llContainer.AddView(view);
								break;

							case NAME_QUOTE:
								// One quote frame holds all entries, each as its own
								// idea_quote_text row.
								view = LayoutInflater.From(ctx).Inflate(Resource.Layout.idea_quote, null);

								foreach (var item in (Dictionary<string, object>)ideaDetail.value)
								{
									View newQuoteText = LayoutInflater.From(ctx).Inflate(Resource.Layout.idea_quote_text,
		 null);
									((TextView)newQuoteText.FindViewById(Resource.Id.tvIdeaText)).Text = item.Value.ToString();
									((LinearLayout)view.FindViewById(Resource.Id.llTextStackContainer)).AddView(newQuoteText);
								}
								llContainer.AddView(view);
								break;

							case NAME_TEXT_GRAY:
								// Gray text and key text sections build identical rows: DarkGray
								// at 15 sp, which leaves CreateTextView's shadow off. Only the
								// outer layout differs.
								view = LayoutInflater.From(ctx).Inflate(Resource.Layout.idea_copy_sey_text, null);
								foreach (var item in (Dictionary<string, object>)ideaDetail.value)
								{
									View newText = CreateTextView(ctx,
																				 item.Value.ToString(),
																				 Color.DarkGray,
																				 15
									);

									((LinearLayout)view.FindViewById(Resource.Id.llTextStackContainer)).AddView(newText);
								}
								llContainer.AddView(view);
								break;
							case NAME_KEY_TEXT:
								view = LayoutInflater.From(ctx).Inflate(Resource.Layout.idea_key_text, null);

								foreach (var item in (Dictionary<string, object>)ideaDetail.value)
								{
									View newText = CreateTextView(ctx,
																				 item.Value.ToString(),
																				 Color.DarkGray,
																				 15
									);

									((LinearLayout)view.FindViewById(Resource.Id.llTextStackContainer)).AddView(newText);
								}
								llContainer.AddView(view);
								break;
							case NAME_FILE:
								view = LayoutInflater.From(ctx).Inflate(Resource.Layout.idea_file, null);
								ViewPager vpImage = (ViewPager)view.FindViewById(Resource.Id.vpImages);

								// Collects one album_for_front path per file section in the run,
								// and all of them share a single pager.
								List<string> urls = new List<string>();
								//добавляем в список ссылки на фото
								while (true)
								{
									//либо закончится список
									urls.Add(((JObject)((Dictionary<string, object>)ideaDetail.value)["paths"])["album_for_front"].ToString());

									// Run example: sections file, file, text starting at i = 0 add
									// two URLs. The loop reads text at i = 2, steps i back to 1
									// and breaks, so the outer loop resumes at text with
									// urls.Count of 2. At the end of the list the loop breaks
									// without stepping back.
									if (i < ideaDetailModel.ideaDetails.Count - 1)
									{
										i++;
									}
									else
									{
										break;
									}
									ideaDetail = ideaDetailModel.ideaDetails.ElementAt(i);

									if (ideaDetail.name.Equals(NAME_FILE))
									{
										continue;
									}
									else
									{
										i--;
										break;
									}
								}

								TextView tvCount = (TextView)view.FindViewById(Resource.Id.tvCount);
								// The counter starts at page 1 of urls.Count. PageSelected then
								// rewrites it with the zero-based page position plus one.
								tvCount.Text = string.Format(
			ctx.GetString(Resource.String.idea_images_count), 1, urls.Count
								);
								vpImage.Adapter = new ImagePagerAdapter(ctx,
		urls,
																				Resource.Layout.idea_view_page,
																				0
								);

								vpImage.PageSelected += (sender, args) =>
								{
									tvCount.Text = string.Format(ctx.GetString(Resource.String.idea_images_count),
									args.Position + 1, urls.Count);
								};
								llContainer.AddView(view);
								break;

							case NAME_VIDEO:
								string tag = "frag_tag";

								// The FrameLayout gets Id 1 so the fragment transaction can place
								// the YouTube fragment into it by id.
								FrameLayout frameLayout = new FrameLayout(ctx)
								{
									Id = 1
								};
								llContainer.AddView(frameLayout);

								FragmentManager fragmentManager = ((AppCompatActivity)ctx).SupportFragmentManager;
								FragmentTransaction fragmentTransaction = fragmentManager.BeginTransaction();
								// A fragment already registered under the tag is reused instead of
								// creating another. Either way it is initialized with this holder
								// as its listener and placed into the new frame.
								Fragment fragment = fragmentManager.FindFragmentByTag(tag);
								if (fragment != null)
								{
									youTubeFragment = (YouTubePlayerSupportFragment)fragment;
								}
								else
								{
									youTubeFragment = YouTubePlayerSupportFragment.NewInstance();
								}
								youTubeFragment.Initialize(Youtube.YoutubeApiKey, this);
								fragmentTransaction.Replace(frameLayout.Id, youTubeFragment, tag);
								fragmentTransaction.Commit();

								// Stored for OnInitializationSuccess, which cues the part after
								// the last '/'.
								YoutubeLink = ((Dictionary<string, object>)ideaDetail.value)[NAME_VIDEO].ToString();
								
								break;
							case NAME_SPEECH:
								view = LayoutInflater.From(ctx).Inflate(Resource.Layout.idea_speech, null);
								// The speaker photo is cropped round by CircleTransform. Name,
								// post and text each come from the "p0" property of their JObject.
								Glide.With(ctx).Load(
			((Dictionary<string, object>)ideaDetail.value)["image"].ToString()
																).Apply(new RequestOptions().Placeholder(Resource.Drawable.image_placeholder).Transform(new CircleTransform(ctx))).Into(
									(ImageView)view.FindViewById(Resource.Id.ivIdeaImage));

								((TextView)view.FindViewById(Resource.Id.tvSpeechUser)).Text = ((JObject)((Dictionary<string, object>)ideaDetail.value)["user"]).GetValue("p0").ToString();
								((TextView)view.FindViewById(Resource.Id.tvSpeechPost)).Text = ((JObject)((Dictionary<string, object>)ideaDetail.value)["post"]).GetValue("p0").ToString();
								((TextView)view.FindViewById(Resource.Id.tvText)).Text = ((JObject)((Dictionary<string, object>)ideaDetail.value)[NAME_TEXT]).GetValue("p0").ToString();
								llContainer.AddView(view);
								break;

							case NAME_LINKS:
								view = LayoutInflater.From(ctx).Inflate(Resource.Layout.idea_links, null);

								// Consumes a run of links sections the same way the file case
								// does. Each becomes an anchor built from the "link" and text
								// entries, rendered by Html.FromHtml and made tappable by
								// LinkMovementMethod.
								while (true)
								{
									//add links container
									ISpanned text = Html.FromHtml("<a href=\"" + ((Dictionary<string, object>)ideaDetail.value)["link"]?.ToString() + "\">" + ((Dictionary<string, object>)ideaDetail.value)[NAME_TEXT]?.ToString() + "</a>");

									View linkView = LayoutInflater.From(ctx).Inflate(Resource.Layout.idea_text, null);
									TextView textView = (TextView)linkView.FindViewById(Resource.Id.tvIdeaText);
									textView.TextFormatted = text;
									// A ColorStateList with one empty state set matches every
									// state, so links are green in all states.
									textView.SetLinkTextColor(new Android.Content.Res.ColorStateList(new int[][] { new int[] { } }, new int[] { ContextCompat.GetColor(ctx, Resource.Color.green) }));
									textView.MovementMethod = LinkMovementMethod.Instance;
									((LinearLayout)view.FindViewById(Resource.Id.llTextStackContainer)).AddView(linkView);

									if (i < ideaDetailModel.ideaDetails.Count - 1)
									{
										i++;
									}
									else
									{
										break;
									}
									ideaDetail = ideaDetailModel.ideaDetails.ElementAt(i);

									if (ideaDetail.name.Equals(NAME_LINKS))
									{
										continue;
									}
									else
									{
										i--;
										break;
									}
								}
								llContainer.AddView(view);
								break;
							case NAME_DIV_LINE:
								// Divider sections only inflate a fixed layout.
								view = LayoutInflater.From(ctx).Inflate(Resource.Layout.idea_div_actual, null);
								llContainer.AddView(view);
								break;
							case NAME_DIV_DASHED:
								view = LayoutInflater.From(ctx).Inflate(Resource.Layout.idea_div_dashed, null);
								llContainer.AddView(view);
								break;
							case NAME_DIV_DOTS:
								view = LayoutInflater.From(ctx).Inflate(Resource.Layout.idea_div_dots, null);
								llContainer.AddView(view);
								break;
						}
					}
				}
			}
			catch (System.OutOfMemoryException ex)
			{
				((Android.App.Activity)ctx).OnLowMemory();
				((IdeaDetailsActivity2)ctx).showError();
			}
		}
		/// <summary>
		/// Builds a wrap-content TextViewFont with 10 of extra line spacing and the given size in
		/// sp, 19 by default. Any colour other than DarkGray gets a black shadow with radius 5 and
		/// offset 2 by 1.7.
		/// </summary>
		private static View CreateTextView(Context ctx, string text, Color color, int size = 19)
		{
			TextViewFont tv = new TextViewFont(ctx);
			tv.SetTextColor(color);
			tv.SetTextSize(ComplexUnitType.Sp, size);
			tv.Text = text;
			tv.SetLineSpacing(10, 1);
			if (color != Color.DarkGray)
			{
				tv.SetShadowLayer(5, 2, 1.7f, Color.Black);
			}
			tv.LayoutParameters = new RelativeLayout.LayoutParams(
								   ViewGroup.LayoutParams.WrapContent,
								   ViewGroup.LayoutParams.WrapContent
							 );
			return tv;
		}

		/// <summary>
		/// Redraws both thumbs from the shared vote and records it in shownVote. The model's counts
		/// are treated as already holding the user's cur_user vote, so they are adjusted. A Like
		/// adds one to likes unless cur_user was "like", and subtracts one from dislikes if
		/// cur_user was "dislike". For example, likes 10, dislikes 4 and cur_user "dislike" show 11
		/// and 3 after choosing Like. Any other state, Null included, takes the dislike branch with
		/// the mirror adjustment.
		/// </summary>
		private void SetGrade()
		{
			shownVote = Vote.votes;
			if (Vote.votes == Votes.Like)
			{
				_ivLike.SetImageResource(Resource.Drawable.ic_thumb_up_green_24dp);
				_tvLike.Text = string.Format(ctx.GetString(Resource.String.thumbs_up), (model.cur_user.Equals("like") ? model.likes.ToString() : (model.likes + 1).ToString()));

				_tvLike.SetTextColor(ctx.Resources.GetColor(Resource.Color.green));

				_ivDislike.SetImageResource(Resource.Drawable.ic_thumb_down_gray_24dp);
				_tvDislike.Text = string.Format(ctx.GetString(Resource.String.thumbs_down), (model.dislikes - (model.cur_user.Equals("dislike") ? 1 : 0)).ToString());

				_tvDislike.SetTextColor(ctx.Resources.GetColor(Resource.Color.gray));
			}
			else
			{
				_ivLike.SetImageResource(Resource.Drawable.ic_thumb_up_gray_24dp);
				_tvLike.Text = string.Format(ctx.GetString(Resource.String.thumbs_up), (model.likes - (model.cur_user.Equals("like") ? 1 : 0)).ToString());

				_tvLike.SetTextColor(ctx.Resources.GetColor(Resource.Color.gray));

				_ivDislike.SetImageResource(Resource.Drawable.ic_thumb_down_brown_24dp);
				_tvDislike.Text = string.Format(ctx.GetString(Resource.String.thumbs_down), (model.cur_user.Equals("dislike") ? model.dislikes.ToString() : (model.dislikes + 1).ToString()));

				_tvDislike.SetTextColor(ctx.Resources.GetColor(Resource.Color.brown));
			}
		}

		#region Вывод фидбэка
		/// <summary>
		/// Runs on the UI thread because it touches views. It redraws the thumbs and publishes the
		/// confirmed vote to IdeaDetailsActivity2.NewVote.
		/// </summary>
		public void ApiModelSuccessResult(object result, object modelSender, object lastResult)
		{
			((FragmentActivity)ctx).RunOnUiThread(() =>
			{
				SetGrade();
				IdeaDetailsActivity2.NewVote = Vote.votes;
			});
		}

		/// <summary>
		/// Also runs on the UI thread and shows the vote_error message before the rollback below.
		/// </summary>
		public void ApiModelSuccessFailed(object error, object modelSender, object lastResult)
		{
			((FragmentActivity)ctx).RunOnUiThread(() =>
			{
				Utils.showMessage(view, ctx.GetString(Resource.String.vote_error));
				// On failure the local state falls back to the vote the thumbs still show.
				Vote.votes = shownVote;
			});
		}

		public object GetView()
		{
			return null;
		}

		#endregion


		#region Воспроизведение видео на YouTube
		/// <summary>
		/// A user-recoverable error shows the YouTube library's own error dialog with request code
		/// 1. Any other error is shown as a toast with the result's enum name placed into
		/// failed_init_video.
		/// </summary>
		public void OnInitializationFailure(IYouTubePlayerProvider p0, YouTubeInitializationResult p1)
		{
			if (p1.IsUserRecoverableError)
			{
				p1.GetErrorDialog((Android.App.Activity)ctx, 1).Show();
			}
			else
			{
				string errorMessage = string.Format(ctx.Resources.GetString(Resource.String.failed_init_video), ((Java.Lang.Enum)p1).ToString());
				Toast.MakeText(ctx, errorMessage, ToastLength.Long).Show();
			}
		}

		/// <summary>
		/// Registers for fullscreen changes and keeps the player. A restored player is left as it
		/// is. Otherwise the video id is the text after the last '/', so a link ending in /abc123
		/// cues abc123, and a link without '/' is used whole.
		/// </summary>
		public void OnInitializationSuccess(IYouTubePlayerProvider fragment, IYouTubePlayer player, bool wasRestored)
		{
			player.SetOnFullscreenListener(this);
			VideoPlayer = player;
			if (!wasRestored)
			{
				player.CueVideo(YoutubeLink.Substring(YoutubeLink.LastIndexOf('/') + 1));
			}
		}
		#endregion

		/// <summary>
		/// Keeps both the activity's flag and this holder's fullscreen flag in step with the
		/// player.
		/// </summary>
		public void OnFullscreen(bool isFullscren)
		{
			((IdeaDetailsActivity2)ctx).IsVideoFullScreen = isFullscren;
			IsVideoFullScreen = isFullscren;
		}


	}
}
