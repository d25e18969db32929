// Stand-in for the YouTube Android Player API (Com.Google.Android.Youtube.Player): the support fragment initialises
// once its view exists and hands out a player that keeps the cued video id and the fullscreen flag;
// a tap on the player's view is its fullscreen button.
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Fragment = Android.Support.V4.App.Fragment;

namespace Com.Google.Android.Youtube.Player
{
    public interface IYouTubePlayerProvider
    {
        void Initialize(string developerKey, IYouTubePlayerOnInitializedListener listener);
    }

    public interface IYouTubePlayerOnInitializedListener
    {
        void OnInitializationFailure(IYouTubePlayerProvider provider, YouTubeInitializationResult result);
        void OnInitializationSuccess(IYouTubePlayerProvider provider, IYouTubePlayer player, bool wasRestored);
    }

    public interface IYouTubePlayerOnFullscreenListener
    {
        void OnFullscreen(bool isFullscreen);
    }

    public interface IYouTubePlayer
    {
        void CueVideo(string videoId);
        void SetOnFullscreenListener(IYouTubePlayerOnFullscreenListener listener);
        void SetFullscreen(bool fullscreen);
    }

    public sealed class YouTubeInitializationResult : Java.Lang.Enum
    {
        public static readonly YouTubeInitializationResult Success = new YouTubeInitializationResult("SUCCESS");
        public static readonly YouTubeInitializationResult ServiceMissing = new YouTubeInitializationResult("SERVICE_MISSING");
        readonly string name;
        YouTubeInitializationResult(string name) { this.name = name; }
        public bool IsUserRecoverableError => false;
        public Dialog GetErrorDialog(Activity activity, int requestCode) => new Dialog(activity);
        public override string ToString() => name;
    }

    // The player's state; its view in the fragment names the cued video.
    public class YouTubePlayer : Java.Lang.Object, IYouTubePlayer
    {
        IYouTubePlayerOnFullscreenListener fullscreenListener;
        internal TextView view;

        public string CuedVideoId { get; private set; }
        public bool Fullscreen { get; private set; }

        /// <summary>
        /// Only records the id and relabels the view; the real player loads the video's thumbnail
        /// and details.
        /// </summary>
        public void CueVideo(string videoId)
        {
            CuedVideoId = videoId;
            if (view != null) view.Text = "YouTube video " + videoId;
        }

        public void SetOnFullscreenListener(IYouTubePlayerOnFullscreenListener listener) => fullscreenListener = listener;

        public void SetFullscreen(bool fullscreen)
        {
            Fullscreen = fullscreen;
            if (view != null) view.Text = "YouTube video " + CuedVideoId + (fullscreen ? " (full screen)" : "");
            fullscreenListener?.OnFullscreen(fullscreen);
        }
    }

    public class YouTubePlayerSupportFragment : Fragment, IYouTubePlayerProvider
    {
        IYouTubePlayerOnInitializedListener pending;
        bool restored;

        public static YouTubePlayerSupportFragment NewInstance() => new YouTubePlayerSupportFragment();

        public YouTubePlayer Player { get; } = new YouTubePlayer();

        /// <summary>
        /// The developer key is ignored and initialization always succeeds once the fragment's view
        /// exists; the real fragment connects to the YouTube service and can report
        /// OnInitializationFailure.
        /// </summary>
        public void Initialize(string developerKey, IYouTubePlayerOnInitializedListener listener)
        {
            pending = listener;
            if (View != null) Post();
        }

        void Post() => new Handler().PostDelayed(() =>
        {
            var l = pending;
            pending = null;
            l?.OnInitializationSuccess(this, Player, restored);
            restored = true;
        }, 0);

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            Player.view = new TextView(Activity) { Text = Player.CuedVideoId == null ? "YouTube" : "YouTube video " + Player.CuedVideoId };
            // A tap anywhere on the view toggles fullscreen here, whereas the real player changes
            // fullscreen through its own control button.
            Player.view.Click += (s, e) => Player.SetFullscreen(!Player.Fullscreen);
            if (pending != null) Post();
            return Player.view;
        }
    }
}
