/*
 * Static helpers shared by the Android screens: unit and screen-size conversions, login and
 * analytics setup, snackbar messages, sharing through a chooser, and SVG icons set on image views.
 * Sharing with an image goes from drawable to bitmap, to a JPEG in the app's external pictures
 * folder, to a file or content URI, and then into an ActionSend intent. SVG drawables are parsed
 * once and cached in a static dictionary keyed by resource id or asset name. InitAnalytics must
 * run before sendEventToAnalytics, which uses the stored instance.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Android;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Support.Annotation;
using Android.Support.Design.Widget;
using Android.Support.V4.Content;
using Android.Text;
using Android.Text.Method;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Cytalio.Models.Api;
using Cytalio.Tools;
using Com.Sollaza.Svgandroid;
using Firebase.Analytics;
using Java.IO;
using Java.Util;
using Newtonsoft.Json;

namespace Cytalio.Droid.Tools
{
    class Utils
    {
        /// <summary>
        /// Converts density-independent pixels with the system display metrics, e.g. 16 dp at a
        /// density of 2.0 gives 32 px after rounding.
        /// </summary>
        public static int dpToPx(int dp)
        {
            return (int) Math.Round(
                TypedValue.ApplyDimension(ComplexUnitType.Dip, dp, Resources.System.DisplayMetrics)
            );
        }

        public static bool CheckLogin()
        {
            // Any non-null CurrentUser.Token counts as logged in.
            return CurrentUser.Token != null;
        }

        public static int GetScreenHeight(Activity ctx)
        {
            var size = new Point();
            var w = ctx.WindowManager;
            // GetSize reports the usable area, which leaves out system decorations such as the
            // navigation bar.
            w.DefaultDisplay.GetSize(size);
            int screenHeight = size.Y;
            return screenHeight;
        }

        public static int GetScreenWidth(Activity ctx)
        {
            var size = new Point();
            var w = ctx.WindowManager;
            w.DefaultDisplay.GetSize(size);
            int screenWidth = size.X;
            return screenWidth;
        }

        /// <summary>
        /// Looks up the platform's status_bar_height dimension by name; GetIdentifier returns 0
        /// when it is absent, and the height then stays 0.
        /// </summary>
        public static int GetStatusBarHeight(Activity ctx)
        {
            int result = 0;
            int resourceId = ctx.Resources.GetIdentifier("status_bar_height", "dimen", "android");
            if (resourceId > 0)
            {
                result = ctx.Resources.GetDimensionPixelSize(resourceId);
            }

            return result;
        }

        public static int GetToolBarHeight(Activity ctx)
        {
            int[] actionBarSizeAttr = new int[] {Resource.Attribute.actionBarSize};
            var indexOfActionBarSize = 0;
            var a = ctx.ObtainStyledAttributes(actionBarSizeAttr);
            // Gives -1 when the theme defines no actionBarSize; the typed array is recycled right
            // after the read, as TypedArray requires.
            var toolBarHeight = a.GetDimensionPixelSize(indexOfActionBarSize, -1);
            a.Recycle();
            return toolBarHeight;
        }

        /// <summary>
        /// The soft button bar height is the real display height minus the usable height, e.g. 1920
        /// real and 1794 usable gives 126 px, and 0 when they match.
        /// </summary>
        private int GetSoftButtonsBarHeight(Activity ctx)
        {
            // getRealMetrics is only available with API 17 and +
            if (Build.VERSION.SdkInt >= BuildVersionCodes.JellyBeanMr1)
            {
                DisplayMetrics metrics = new DisplayMetrics();
                ctx.WindowManager.DefaultDisplay.GetMetrics(metrics);
                int usableHeight = metrics.HeightPixels;
                ctx.WindowManager.DefaultDisplay.GetRealMetrics(metrics);
                int realHeight = metrics.HeightPixels;
                if (realHeight > usableHeight)
                    return realHeight - usableHeight;
                else
                    return 0;
            }

            return 0;
        }

        public static void InitYandexMetrica(Application application)
        {
            // Reads the metrics API key from string resources and activates the library with the
            // application as both context and application.
            var config = new YandexMetricaPCL.YandexMetricaConfig(application.GetString(Resource.String.yandexApiKey));
            YandexMetricaAndroid.YandexMetricaImplementation.Activate(application, config, application);
        }

        private static FirebaseAnalytics analytics;

        public static void InitAnalytics(Context ctx)
        {
            // Stores the instance in the static field that sendEventToAnalytics reads.
            analytics = FirebaseAnalytics.GetInstance(ctx);
        }

        public static void showMessage(View view, string message)
        {
            Snackbar.Make(view, message, Snackbar.LengthShort).Show();
        }

        public static void showMessage(Activity activity, string message)
        {
            // Anchors the snackbar on the activity's content root.
            Snackbar.Make(activity.FindViewById(Android.Resource.Id.Content), message, Snackbar.LengthShort).Show();
        }

        ///<summary>
        /// https://alnovio.ru/idea/1234-some-title => 1234
        /// </summary>
        public static int GetIdeaIdFromUrl(string url)
        {
            try
            {
                // LastIndexOf keeps the slash: ".../idea/57-name" becomes "/57-name", where the
                // first dash is at index 3, so Substring(1, 2) gives "57". A URL with no dash, or
                // a non-numeric part, throws and the catch returns 0.
                var _url = url.Substring(url.LastIndexOf('/'));
                _url = _url.Substring(1, (_url.IndexOf('-') - 1));
                return int.Parse(_url);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Same lookup as the Activity overload, for callers that hold only a Context.
        /// </summary>
        public static int GetStatusBarHeight(Context ctx)
        {
            int result = 0;
            int resourceId = ctx.Resources.GetIdentifier("status_bar_height", "dimen", "android");
            if (resourceId > 0)
            {
                result = ctx.Resources.GetDimensionPixelSize(resourceId);
            }

            return result;
        }

        public static string RobotoRegular = "Roboto-Regular.otf";
        public static string RobotoBlack = "Roboto-Black.otf";

        public static Bitmap drawableToBitmap(Drawable drawable)
        {
            Bitmap bitmap = null;
            // A BitmapDrawable that has a bitmap returns that same bitmap object.
            if (drawable is BitmapDrawable)
            {
                BitmapDrawable bitmapDrawable = (BitmapDrawable) drawable;
                if (bitmapDrawable.Bitmap != null)
                {
                    return bitmapDrawable.Bitmap;
                }
            }

            // Drawables with no intrinsic size, such as solid colors, report -1 and are drawn into
            // a 1x1 bitmap, so CreateBitmap never gets a size of 0 or less.
            if (drawable.IntrinsicWidth <= 0 || drawable.IntrinsicHeight <= 0)
            {
                bitmap = Bitmap.CreateBitmap(1, 1, Bitmap.Config.Argb8888);
            }
            else
            {
                bitmap = Bitmap.CreateBitmap(
                    drawable.IntrinsicWidth,
                    drawable.IntrinsicHeight,
                    Bitmap.Config.Argb8888
                );
            }

            Canvas canvas = new Canvas(bitmap);
            // The bounds match the bitmap so the drawable fills it.
            drawable.SetBounds(0, 0, canvas.Width, canvas.Height);
            drawable.Draw(canvas);
            return bitmap;
        }

        /// <summary>
        /// InitAnalytics must have run first; the id is sent as a string in the item id parameter.
        /// </summary>
        public static void sendEventToAnalytics(int id, string name, string content_type, string event_type)
        {
            var bundle = new Bundle();
            bundle.PutString(FirebaseAnalytics.Param.ItemId, id.ToString());
            bundle.PutString(FirebaseAnalytics.Param.ItemName, name);
            bundle.PutString(FirebaseAnalytics.Param.ContentType, content_type);
            analytics.LogEvent(event_type, bundle);
        }

        private static Android.Net.Uri GetLocalBitmapUri(Context ctx, Bitmap bmp)
        {
            Android.Net.Uri bmpUri = null;
            try
            {
                // Use methods on Context to access package-specific directories on external storage.
                // This way, you don't need to request external read/write permission.
                var file =
                    $"{ctx.GetExternalFilesDir(Android.OS.Environment.DirectoryPictures).AbsolutePath}/share_image_{DateTimeOffset.Now.ToUnixTimeSeconds().ToString()}.jpeg";
                // The file name carries the Unix time in seconds, and CreateNew throws an
                // IOException if that name exists, so a second share within the same second
                // returns a null URI.
                using (var output = new System.IO.FileStream(file, System.IO.FileMode.CreateNew))
                {
                    bmp.Compress(Bitmap.CompressFormat.Jpeg, 90, output);
                }
                var photoFile = new Java.IO.File(file);
                // Before API 24 a file URI is used; from API 24 on, file URIs may not be passed to
                // other apps, so a FileProvider content URI is issued.
                if (Build.VERSION.SdkInt < BuildVersionCodes.N)
                {
                    bmpUri = Android.Net.Uri.FromFile(photoFile);
                }
                else {
                    bmpUri = FileProvider.GetUriForFile(ctx, "ru.alnovio.cytalio.provider",photoFile);
                }
            }
            catch (System.IO.IOException e)
            {
            }

            return bmpUri;
        }

        public static void HideKeyboard(Activity act)
        {
            // Does nothing when no view has focus, since the window token comes from the focused
            // view.
            if (act != null && act.CurrentFocus != null)
            {
                var imm = (InputMethodManager) act.GetSystemService(Context.InputMethodService);
                imm.HideSoftInputFromWindow(act.CurrentFocus.WindowToken, 0);
            }
        }

        public static void shareIdea(Context ctx, string title, string url, Drawable image)
        {
            // The share text puts the localized prefix before the idea title, then the link on a
            // second line.
            var text = $"{ctx.GetString(Resource.String.share_idea_title)}: {title}\nПодробнее: {url}";
            share(ctx, text, image);
        }

        public static void shareApp(Context ctx)
        {
            var title = ctx.GetString(Resource.String.share_app_title);
            var url = "https://www.alnovio.ru/mobile/bi";
            string text = $"{title}\n{url}";
            share(ctx, text);
        }

        /// <summary>
        /// Sends the text with the image as a stream; the read-grant flag lets the receiving app
        /// open the content URI.
        /// </summary>
        private static void share(Context ctx, string text, Drawable image)
        {
            var intent = new Intent(Intent.ActionSend);
            intent.SetType("image/*");
            intent.PutExtra(
                Intent.ExtraStream,
                GetLocalBitmapUri(ctx, drawableToBitmap(image))
            );
            intent.PutExtra(Intent.ExtraText, text);
            intent.AddFlags(ActivityFlags.GrantReadUriPermission);

            ctx.StartActivity(Intent.CreateChooser(intent, ctx.GetString(Resource.String.share_message_chooser_title)));
        }

        /// <summary>
        /// Text-only variant used by shareApp.
        /// </summary>
        private static void share(Context ctx, string text)
        {
            var intent = new Intent(Intent.ActionSend);
            intent.SetType("text/plain");
            intent.PutExtra(Intent.ExtraText, text);
            ctx.StartActivity(Intent.CreateChooser(intent, ctx.GetString(Resource.String.share_message_chooser_title)));
        }

        /// <summary>
        /// Process-wide icon cache; a failed parse stores null under its key, so that icon is not
        /// parsed again.
        /// </summary>
        private static Dictionary<string, Drawable> drawables = new Dictionary<string, Drawable>();

        public static void PutSvg(Context ctx, View view, int drawableResource, int imageViewId)
        {
            ImageView imageView = (ImageView) view.FindViewById(imageViewId);
            Drawable icon;
            // Resource ids are cached under their decimal string form, in the same dictionary as
            // asset names.
            if (drawables.ContainsKey(drawableResource.ToString()))
            {
                icon = drawables[drawableResource.ToString()];
            }
            else
            {
                icon = GetDrawableFromSvg(ctx, view, drawableResource);
                drawables.Add(drawableResource.ToString(),icon);
            }

            // A missing image view or a null icon leaves the view unchanged.
            if (imageView != null && icon != null)
            {
                imageView.SetImageDrawable(icon);
            }
        }
        public static void PutSvg(Context ctx, View view, string assetName, int imageViewId)
        {
            ImageView imageView = (ImageView) view.FindViewById(imageViewId);
            Drawable icon;
            if (drawables.ContainsKey(assetName))
            {
                icon = drawables[assetName];
            }
            else
            {
                icon = GetDrawableFromSvg(ctx, assetName);
                drawables.Add(assetName,icon);

            }

            if (imageView != null && icon != null)
            {
                imageView.SetImageDrawable(icon);
            }
        }

        public static void PutSvg(Activity activity, int drawableResource, int imageViewId)
        {
            // Searches the whole window's root view for the image view id.
            var view = activity.Window.DecorView.RootView;
            PutSvg(activity, view, drawableResource,imageViewId);
        }
        public static void PutSvg(Activity activity, string svgAssetName, int imageViewId)
        {
            var view = activity.Window.DecorView.RootView;
            PutSvg(activity, view, svgAssetName,imageViewId);
        }

        public static Drawable GetDrawableFromSvg(Context ctx, View view, int drawableResource)
        {
            try
            {
                // Any parse exception yields null, which PutSvg then skips.
                return SVGParser.GetSVGFromResource(ctx.Resources, drawableResource).CreatePictureDrawable();
            }
            catch (Exception e)
            {
                return null;
            }
        }

        public static Drawable GetDrawableFromSvg(Context ctx, string assetName)
        {
            try
            {
                // Reads the named file from the app's assets; any failure yields null.
                return SVGParser.GetSVGFromAsset(ctx.Assets, assetName).CreatePictureDrawable();
            }
            catch (Exception e)
            {
                return null;
            }
        }
    }
}
