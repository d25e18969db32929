/*
 * Runs a series of onboarding screens in a ViewFlipper, with a group of radio buttons acting as
 * page dots. Checking a dot plays a disappear animation on the flipper. When it ends,
 * AnimateScreen shows the child whose index matches the checked dot and calls the matching
 * AnimateScreen_N method by reflection to play that screen's intro animations. The first screen is
 * shown directly from OnCreate without the disappear animation.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Views.Animations;
using System.Reflection;
using Cytalio.Droid.Tools;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Animation;

namespace Cytalio.Droid.Activities {
	[Activity(Label = "@string/app_name", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
	public partial class WelcomeScreenActivity : Activity {

		ViewFlipper flipper;
		RadioGroup dots;
		/// <summary>
		/// Loaded only after the first dot is checked, so it is still null when that first
		/// CheckedChange fires.
		/// </summary>
		Animation outAnim;

		protected override void OnCreate(Bundle savedInstanceState) {
			base.OnCreate(savedInstanceState);
			SetContentView(Resource.Layout.ws_all);
			dots = FindViewById<RadioGroup>(Resource.Id.dots);
			flipper = FindViewById<ViewFlipper>(Resource.Id.flipper);
			dots.CheckedChange += DotChanged;		
			// Fires DotChanged, which does nothing yet because outAnim is not loaded; the first
			// screen is started by the direct AnimateScreen call below.
			dots.Check(Resource.Id.dot1);
			AnimateScreen();
			outAnim = AnimationUtils.LoadAnimation(this, Resource.Animation.ws_disappear);
			outAnim.AnimationEnd += delegate {
				AnimateScreen();
			};
			FindViewById<Button>(Resource.Id.button).Click += NextClicked;
		}

		public void AnimateScreen() {
			// The method name is built from the 1-based index: checking the third dot (index 2)
			// invokes AnimateScreen_3. GetMethod finds only public methods here, so each
			// AnimateScreen_N must stay public, and one must exist for every dot.
			flipper.DisplayedChild = dots.IndexOfChild(dots.FindViewById(dots.CheckedRadioButtonId));
			MethodInfo dynMethod = this.GetType().GetMethod("AnimateScreen_" + (flipper.DisplayedChild + 1));
			dynMethod.Invoke(this, null);
		}

		public void AnimateScreen_1() {
			FindViewById(Resource.Id.ws_welcome_big).StartAnimation(AnimationUtils.LoadAnimation(this, Resource.Animation.ws_welcome_big));
			FindViewById(Resource.Id.ws_welcome_small).StartAnimation(AnimationUtils.LoadAnimation(this, Resource.Animation.ws_icon_small));
		}

		public void AnimateScreen_2() {
			// Each screen re-runs its own setup whenever it is shown, so these SVGs are loaded
			// into their image views every time this screen appears.
			Utils.PutSvg(this, "ws_1.svg", Resource.Id.ws_icon1);
			Utils.PutSvg(this, "ws_2.svg", Resource.Id.ws_icon2);
			Utils.PutSvg(this, "ws_3.svg", Resource.Id.ws_icon3);
			Utils.PutSvg(this, "ws_4.svg", Resource.Id.ws_icon4);
			Utils.PutSvg(this, "ws_5.svg", Resource.Id.ws_icon5);
			Utils.PutSvg(this, "ws_6.svg", Resource.Id.ws_icon6);
			Utils.PutSvg(this, "ws_7.svg", Resource.Id.ws_icon7);
			Utils.PutSvg(this, "ws_8.svg", Resource.Id.ws_icon8);
			Utils.PutSvg(this, "ws_9.svg", Resource.Id.ws_icon9);
			Utils.PutSvg(this, "ws_10.svg", Resource.Id.ws_icon10);
			Utils.PutSvg(this, "ws_11.svg", Resource.Id.ws_icon11);


			RelativeLayout icons = FindViewById<RelativeLayout>(Resource.Id.ws_icons);
			// Starts at 1, so the first child of the icon layout stays visible while every other
			// child is hidden until the pop-in below.
			for (int i = 1; i < icons.ChildCount; i++) {
				icons.GetChildAt(i).Visibility = ViewStates.Gone;
			}
			FindViewById(Resource.Id.ws_icon_big).StartAnimation(AnimationUtils.LoadAnimation(this, Resource.Animation.ws_icon_big));
			Animation smallAnim = AnimationUtils.LoadAnimation(this, Resource.Animation.ws_icon_small);

			// Indices 1 to 11 match the ws_iconN views they animate.
			Animation[] iconAnim = new Animation[12];
			Random r = new Random();
			for (int i = 0; i < iconAnim.Length; i++) {
				iconAnim[i] = AnimationUtils.LoadAnimation(this, Resource.Animation.ws_icon_small);
				// Each icon starts after a random 0 to 699 ms and pops in over 300 ms, so the
				// icons appear scattered rather than all at once.
				iconAnim[i].StartOffset = r.Next(700);
				iconAnim[i].Duration = 300;
			}

			// Once the central icon's pop-in ends, each hidden icon is made visible and started on
			// its own staggered animation.
			smallAnim.AnimationEnd += delegate {
				FindViewById(Resource.Id.ws_icon7).Visibility = ViewStates.Visible;
				FindViewById(Resource.Id.ws_icon7).StartAnimation(iconAnim[7]);
				FindViewById(Resource.Id.ws_icon4).Visibility = ViewStates.Visible;
				FindViewById(Resource.Id.ws_icon4).StartAnimation(iconAnim[4]);
				FindViewById(Resource.Id.ws_icon3).Visibility = ViewStates.Visible;
				FindViewById(Resource.Id.ws_icon3).StartAnimation(iconAnim[3]);
				FindViewById(Resource.Id.ws_icon6).Visibility = ViewStates.Visible;
				FindViewById(Resource.Id.ws_icon6).StartAnimation(iconAnim[6]);
				FindViewById(Resource.Id.ws_icon9).Visibility = ViewStates.Visible;
				FindViewById(Resource.Id.ws_icon9).StartAnimation(iconAnim[9]);
				FindViewById(Resource.Id.ws_icon10).Visibility = ViewStates.Visible;
				FindViewById(Resource.Id.ws_icon10).StartAnimation(iconAnim[10]);
				FindViewById(Resource.Id.ws_icon11).Visibility = ViewStates.Visible;
				FindViewById(Resource.Id.ws_icon11).StartAnimation(iconAnim[11]);
				FindViewById(Resource.Id.ws_icon8).Visibility = ViewStates.Visible;
				FindViewById(Resource.Id.ws_icon8).StartAnimation(iconAnim[8]);
				FindViewById(Resource.Id.ws_icon5).Visibility = ViewStates.Visible;
				FindViewById(Resource.Id.ws_icon5).StartAnimation(iconAnim[5]);
				FindViewById(Resource.Id.ws_icon2).Visibility = ViewStates.Visible;
				FindViewById(Resource.Id.ws_icon2).StartAnimation(iconAnim[2]);
				FindViewById(Resource.Id.ws_icon1).Visibility = ViewStates.Visible;
				FindViewById(Resource.Id.ws_icon1).StartAnimation(iconAnim[1]);
			};

			FindViewById(Resource.Id.ws_icon).StartAnimation(smallAnim);
		}

		public void AnimateScreen_3() {
			Utils.PutSvg(this, "ws_like.svg", Resource.Id.ws_notification_like);
			Utils.PutSvg(this, "ws_dislike.svg", Resource.Id.ws_notification_dislike);
			FindViewById(Resource.Id.ws_icon_big).StartAnimation(AnimationUtils.LoadAnimation(this, Resource.Animation.ws_icon_big));
			
			ValueAnimator anim = new ValueAnimator();
			// The like and dislike counters count up from 0 to 78 and from 0 to 32 over 500 ms,
			// with the text showing each animated value as it updates.
			anim.SetObjectValues(0, 78);
			anim.SetDuration(500);
			anim.Update += (s, e) => {
				FindViewById<TextView>(Resource.Id.ws_notification_like_number).Text = e.Animation.AnimatedValue.ToString();
			};
			anim.Start();
			ValueAnimator anim2 = new ValueAnimator();
			anim2.SetObjectValues(0, 32);
			anim2.SetDuration(500);
			anim2.Update += (s, e) => {
				FindViewById<TextView>(Resource.Id.ws_notification_dislike_number).Text = e.Animation.AnimatedValue.ToString();
			};
			anim2.Start();
		}

		public void AnimateScreen_4() {
			FindViewById(Resource.Id.ws_icon_big).StartAnimation(AnimationUtils.LoadAnimation(this, Resource.Animation.ws_icon_big));

			Animation popIn = AnimationUtils.LoadAnimation(this, Resource.Animation.ws_icon_small);
			Animation popIn2 = AnimationUtils.LoadAnimation(this, Resource.Animation.ws_icon_small);
			// The second pop-in is delayed 100 ms; the cart and its stars share it, so they appear
			// together after the place marker.
			popIn2.StartOffset = 100;

			FindViewById(Resource.Id.ws_place).StartAnimation(popIn);
			FindViewById(Resource.Id.ws_cart).StartAnimation(popIn2);
			FindViewById(Resource.Id.ws_cart_stars).StartAnimation(popIn2);
		}

		public void AnimateScreen_5() {
			FindViewById(Resource.Id.ws_icon_big).StartAnimation(AnimationUtils.LoadAnimation(this, Resource.Animation.ws_icon_big));

			Animation popIn = AnimationUtils.LoadAnimation(this, Resource.Animation.ws_icon_small);
			Animation popIn2 = AnimationUtils.LoadAnimation(this, Resource.Animation.ws_icon_small);
			popIn2.StartOffset = 100;
			// The question mark pops in 100 ms after the screen's big icon animation starts.
			FindViewById(Resource.Id.ws_question).StartAnimation(popIn2);
		}

		void DotChanged(object sender, EventArgs args) {
			// The flipper switches only in outAnim's end handler, so the old screen finishes
			// disappearing before the new one is chosen from the checked dot.
			if (outAnim != null)
				flipper.StartAnimation(outAnim);
		}
	}
}
