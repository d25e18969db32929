/*
 * Configures process-wide services when the Android application starts. It sets the release
 * environment and hands the database, connectivity, HTTP, services and IP helpers to the shared
 * ApiModel statics. It then starts Firebase, analytics, saved preferences, mobile ads, and App
 * Center crash and analytics reporting.
 */
using System;

using Android.App;
using Android.Runtime;

namespace Cytalio.Droid
{
    [Application]
    public class App : Application
    {
        /// <summary>
        /// The Android runtime binding needs this constructor to create the managed peer of the
        /// Java application object.
        /// </summary>
        public App(IntPtr handle, JniHandleOwnership transer)
        :base(handle, transer)
        {

        }

        public override void OnCreate()
        {
            base.OnCreate();
            Config.ENV = Env.RELEASE;

            // ApiModel gets its dependencies here, before any activity is created, so later API
            // calls find them set.
            Models.Api.ApiModel.Db = Tools.Db.Instance;
            Models.Api.ApiModel.InternetConnection = new Tools.InternetConnection();
            Models.Api.ApiModel.HttpClient = new Tools.DroidHttpClient();
            Models.Api.ApiModel.Services = new Tools.Services();
            Models.Api.ApiModel.DeviceIP = new Tools.DroidIPAddressManager();

            global::Firebase.FirebaseApp.InitializeApp(this);            
            Tools.Utils.InitYandexMetrica(this);
            Tools.Utils.InitAnalytics(this);
            // LoadPrefs calls into FirebaseMessaging through NotifyNewIdea, so it runs after
            // InitializeApp above.
            Preferences.Instance.LoadPrefs(this);
            Android.Gms.Ads.MobileAds.Initialize(this, this.GetString(Resource.String.adsAppId));
            Microsoft.AppCenter.AppCenter.Start(this.GetString(Resource.String.avToken), typeof(Microsoft.AppCenter.Crashes.Crashes), typeof(Microsoft.AppCenter.Analytics.Analytics));
        }
    }
}
