using System;
using System.Diagnostics;
using Android.Content;
using Android.Gms.Ads;

namespace Cytalio.Droid.Adapters
{
    /// <summary>
    /// Passes an AdView's load result on to the two actions; with logErrors set a failed load is
    /// written to the debug output with its error code.
    /// </summary>
    public class AdViewCallbackListener : AdListener
    {
        private readonly bool _logErrors;

        public Action AdLoadedAction { get; set; }
        public Action AdFailedToLoadAction { get; set; }

        public AdViewCallbackListener(Context ctx, bool logErrors)
        {
            _logErrors = logErrors;
        }

        public override void OnAdLoaded()
        {
            base.OnAdLoaded();
            AdLoadedAction?.Invoke();
        }

        public override void OnAdFailedToLoad(int errorCode)
        {
            base.OnAdFailedToLoad(errorCode);
            if (_logErrors)
                Debug.WriteLine("Ad failed to load: " + errorCode);
            AdFailedToLoadAction?.Invoke();
        }
    }
}
