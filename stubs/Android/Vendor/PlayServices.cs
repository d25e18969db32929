// Stand-in for Google Play services (Android.Gms.Common, Android.Gms.Ads): services are always available; an AdView
// reports a loaded ad to its AdListener on the UI looper and then shows an "Ad" label.
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Widget;

namespace Android.Gms.Common
{
    public class ConnectionResult : Java.Lang.Object
    {
        public const int Success = 0;
        public const int ServiceMissing = 1;
    }

    public class GoogleApiAvailability : Java.Lang.Object
    {
        public static GoogleApiAvailability Instance { get; } = new GoogleApiAvailability();
        /// <summary>
        /// Always Success here, whatever the device; the real check can report Play services as
        /// missing, disabled or out of date.
        /// </summary>
        public int IsGooglePlayServicesAvailable(Context context) => ConnectionResult.Success;
        public bool IsUserResolvableError(int errorCode) => false;
        public Dialog GetErrorDialog(Activity activity, int errorCode, int requestCode) => new Dialog(activity);
    }
}

namespace Android.Gms.Ads
{
    public static class MobileAds
    {
        public static string ApplicationCode { get; private set; }
        public static void Initialize(Context context, string applicationCode) => ApplicationCode = applicationCode;
    }

    public class AdSize : Java.Lang.Object
    {
        public static readonly AdSize Banner = new AdSize(320, 50);
        public static readonly AdSize LargeBanner = new AdSize(320, 100);
        public AdSize(int width, int height) { Width = width; Height = height; }
        public int Width { get; }
        public int Height { get; }
        public override string ToString() => Width + "x" + Height;
    }

    public class AdRequest : Java.Lang.Object
    {
        AdRequest() { }

        public class Builder : Java.Lang.Object
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public abstract class AdListener : Java.Lang.Object
    {
        public virtual void OnAdLoaded() { }
        public virtual void OnAdFailedToLoad(int errorCode) { }
    }

    public class AdView : FrameLayout
    {
        public AdView(Context context) : base(context) { }
        public AdView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public AdSize AdSize { get; set; }
        public string AdUnitId { get; set; }
        public AdListener AdListener { get; set; }
        public bool AdLoaded { get; private set; }

        public void LoadAd(AdRequest request)
        {
            // No network request is made: the request and AdUnitId are ignored and the load always
            // succeeds, unlike the real AdView, which can call OnAdFailedToLoad.
            new Handler().PostDelayed(() =>
            {
                if (!AdLoaded) AddView(new TextView(Context) { Text = "Ad " + AdSize });
                AdLoaded = true;
                AdListener?.OnAdLoaded();
            }, 0);
        }
    }
}
