/*
 * Sets up Firebase Cloud Messaging and turns incoming push messages into system notifications.
 * Initialize runs from an activity and stops early when Google Play Services is missing. Otherwise
 * it keeps the FirebaseMessaging instance and, on Android O and later, registers the channel that
 * CreateNotification posts to. When Firebase issues a new token, FcmInstanceIDListenerService
 * hands it to SendTokenToServer, which stores it on the current user, saves the user and reports
 * it with platform "android". FcmListenerService passes each received message to
 * FcmNotification.CreateNotification, whose notification opens the idea details screen for
 * new-idea messages and the splash screen otherwise.
 */
using Android.App;
using Android.Widget;
using Android.Support.V4.App;
using Android.Support.V4.Content;

using Android.Net;

using Android.Media;
using Android.OS;
using Android.Util;
using Android.Gms.Common;
using Android.Content;

using Cytalio.Droid.Tools;
using Cytalio.Models.Api;



using Android.Graphics;



using Cytalio.Droid.Activities;
using Firebase.Messaging;
using Firebase.Iid;

namespace Cytalio.Droid.Firebase
{
	public class FCM
	{
        /// <summary>
        /// Initialize returns before assigning this when Play Services is unavailable.
        /// </summary>
        public static global::Firebase.Messaging.FirebaseMessaging fcm;
		/// <summary>
		/// Request code handed to the Play Services error dialog; the dialog's result returns to
		/// the activity under this code.
		/// </summary>
		static int PlayServicesResolutionRequest = 9000;
        /// <summary>
        /// Channel id shared by CreateNotificationChannel, which registers it, and
        /// CreateNotification, which posts to it. On Android O and later a notification on an
        /// unregistered channel is not shown, so Initialize must have run first.
        /// </summary>
        internal static readonly string CHANNEL_ID = "ideas_notification_channel";

        public static void Initialize(Android.App.Activity activity)
		{
			// Without Play Services nothing is set up: fcm is not assigned and no channel is
			// created.
			if (!IsPlayServicesAvailable(activity))
			{
				return;
			}

			fcm = FirebaseMessaging.Instance;


            CreateNotificationChannel(activity);
        }

        /// <summary>
        /// Puts the token on the current user and persists it before reporting to the server with
        /// the fixed platform name. Called both on token refresh and after a successful sign-in.
        /// </summary>
        public static void SendTokenToServer(Context ctx, string token)
        {
            CurrentUser.PushToken = token;
            UserManager.SaveUser(ctx);
            string platform = "android";
            Push.SendUserInfo(platform);

        }
        /// <summary>
        /// Returns true only for ConnectionResult.Success. For another code that the user can fix,
        /// it first shows the system error dialog, for example to install or update Play Services.
        /// In every failing case it returns false, so the caller stops for this call.
        /// </summary>
        static bool IsPlayServicesAvailable(Android.App.Activity activity)
        {
            GoogleApiAvailability googleAPI = GoogleApiAvailability.Instance;
            int resultCode = googleAPI.IsGooglePlayServicesAvailable(activity);
            if (resultCode != ConnectionResult.Success)
            {
                if (googleAPI.IsUserResolvableError(resultCode))
                {
                    googleAPI.GetErrorDialog(
                        activity,
                        resultCode,
                        FCM.PlayServicesResolutionRequest).Show();
                }
               
                return false;
            }
            else
            {
                return true;
            }
        }

        static void CreateNotificationChannel(Android.App.Activity activity)
        {
            // Notification channels exist only from API 26 (Android O); older versions post
            // without one, so nothing is needed there.
            if (Build.VERSION.SdkInt < BuildVersionCodes.O)
            {
                return;
            }

            // Creating a channel whose id already exists updates that channel instead of adding a
            // second one, so repeated Initialize calls leave a single channel.
            NotificationChannel channel = new NotificationChannel(CHANNEL_ID,
                                                        "FCM Cytalio Notifications",
                                                        NotificationImportance.Default)
            {
                Description = "Firebase Cloud Messages appear in this channel"
            };

            NotificationManager notificationManager = 
                (NotificationManager)activity.GetSystemService(Context.NotificationService);
            notificationManager.CreateNotificationChannel(channel);
        }


    }




    /// <summary>
    /// Receives the instance-ID event Firebase raises when the token changes and forwards the new
    /// token to the server.
    /// </summary>
    [Service]
	[IntentFilter(new[] { "com.google.firebase.INSTANCE_ID_EVENT" })]
	public class FcmInstanceIDListenerService : FirebaseInstanceIdService
	{
		
		public override void OnTokenRefresh()
		{
			// The service has no activity, so the token is sent with its ApplicationContext.
			var token = FirebaseInstanceId.Instance.Token;

            FCM.SendTokenToServer(ApplicationContext, token);
                }
	}

	[Service]
	[IntentFilter(new[] { "com.google.firebase.MESSAGING_EVENT" })]
	public class FcmListenerService : FirebaseMessagingService
	{ 
        public override void OnMessageReceived(RemoteMessage message)
		{
			base.OnMessageReceived(message);
            // Every received message becomes a local notification built mainly from its data
            // payload, whether or not it carries a notification part.
            FcmNotification.CreateNotification(this, message);


        }
	}

	class FcmNotification
	{
        const string NewIdea = "new-bizidea";

		/// <summary>
		/// For a "new-bizidea" message type, starts the idea details action with the idea id and
		/// name, then finishes the given activity so it is not left in the back stack. Any other
		/// type does nothing.
		/// </summary>
		public static void HandleNotificationData(Android.App.Activity activity, Bundle data)
		{
            Intent forwardIntent;
            Bundle ideaDataBundle = new Bundle();
            if (data.GetString("message-type") == NewIdea)
			{
                forwardIntent = new Intent("ru.alnovio.cytalio.SHOW_IDEA_DETAILS");
                // The id arrives as a string and must parse as an integer, e.g. "42" becomes 42;
                // int.Parse throws on a missing or non-numeric value.
                ideaDataBundle.PutInt("id", int.Parse(data.GetString("bizidea-id")));
                ideaDataBundle.PutString("idea_name", data.GetString("message-body"));
                forwardIntent.PutExtras(ideaDataBundle);
                activity.StartActivity(forwardIntent);
                activity.Finish();
			}
		}

		/// <summary>
		/// The title falls back to the app name and the text to the notification body when the data
		/// keys are absent. If both the data body and the notification part are missing, the text
		/// is null.
		/// </summary>
		public static void CreateNotification(Service service, RemoteMessage message)
        {
            NotificationCompat.Builder notificationBuilder = new NotificationCompat.Builder(service, FCM.CHANNEL_ID)
                .SetSmallIcon(Resource.Drawable.ic_push_24dp)
                .SetContentTitle(message.Data.ContainsKey("message-title") ? message.Data["message-title"] : service.GetString(Resource.String.app_name))
                .SetContentText(message.Data.ContainsKey("message-body") ? message.Data["message-body"] : message.GetNotification()?.Body)
                .SetAutoCancel(true)
                .SetGroupSummary(false);

            // Lollipop and later keep the icon set above and add the primary color tint; older
            // versions switch to ic_idea_notify.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
                {
                notificationBuilder.SetSmallIcon(Resource.Drawable.ic_push_24dp);
                notificationBuilder.SetColor(ContextCompat.GetColor(service, Resource.Color.colorPrimary));
                notificationBuilder.SetColorized(true);
            } else {
                notificationBuilder.SetSmallIcon(Resource.Drawable.ic_idea_notify);
            }


            Intent activityIntent = null;
            Bundle ideaDataBundle = new Bundle();
            // Only a new-idea message opens the details screen directly. Its extras use the same
            // "id" and "idea_name" keys as the idea list's click handler.
            if (message.Data.ContainsKey("message-type") && message.Data["message-type"] == NewIdea)
            {
                activityIntent = new Intent(service, typeof(IdeaDetailsActivity2));
                ideaDataBundle.PutInt("id", int.Parse(message.Data["bizidea-id"]));
                ideaDataBundle.PutString("idea_name", message.Data.ContainsKey("message-body") ? message.Data["message-body"] : null);
                activityIntent.PutExtras(ideaDataBundle);
            }

            // Any other message type, or no type at all, opens the splash screen instead.
            if(activityIntent == null)
            {
                activityIntent = new Intent(service, typeof(SplashActivity));
            }
            // ClearTop: if the target activity is already in the task, the activities above it are
            // closed and it comes forward instead of being stacked again.
            activityIntent.AddFlags(ActivityFlags.ClearTop);
            // Request code 0 with OneShot: the pending intent can be used only once. UpdateCurrent
            // gives one still unused the extras of this message.
            PendingIntent pendingIntent = PendingIntent.GetActivity(service, 0, activityIntent, PendingIntentFlags.OneShot | PendingIntentFlags.UpdateCurrent);

            notificationBuilder.SetContentIntent(pendingIntent);
            
            NotificationManager notificationManager = 
                (NotificationManager)service.GetSystemService(Context.NotificationService);
            // The fixed id 0 means each new push replaces the previous notification instead of
            // adding another.
            notificationManager.Notify(0, notificationBuilder.Build());


        }
    }
}
