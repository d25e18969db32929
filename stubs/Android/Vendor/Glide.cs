// Stand-in for the Glide image loader (Com.Bumptech.Glide.*): nothing is downloaded; Into(ImageView) puts a blank
// bitmap and the requested URL (ImageView.LoadedUrl) on the view, Into(target) calls the target's callbacks.
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Widget;
using Com.Bumptech.Glide.Load;
using Com.Bumptech.Glide.Request.Target;

namespace Com.Bumptech.Glide
{
    public class Glide : Java.Lang.Object
    {
        static readonly Glide instance = new Glide();

        public static RequestManager With(Context context) => new RequestManager(context);
        public static Glide Get(Context context) => instance;
        /// <summary>
        /// Empty here, whereas real Glide trims its memory caches for the given level.
        /// </summary>
        public void TrimMemory(int level) { }
        public void ClearMemory() { }
    }

    public class RequestManager : Java.Lang.Object
    {
        readonly Context context;
        internal RequestManager(Context context) { this.context = context; }
        public RequestBuilder Load(string url) => new RequestBuilder(context, url);
    }

    public class RequestBuilder : Java.Lang.Object
    {
        readonly Context context;
        readonly string url;
        Request.RequestOptions options;

        internal RequestBuilder(Context context, string url) { this.context = context; this.url = url; }

        public RequestBuilder Apply(Request.RequestOptions options) { this.options = options; return this; }
        public RequestBuilder Transition(TransitionOptions options) => this;

        static Drawable Blank() => new BitmapDrawable(Bitmap.CreateBitmap(1, 1, Bitmap.Config.Argb8888));

        /// <summary>
        /// Sets a 1x1 blank bitmap at once and ignores the options, where real Glide shows the
        /// placeholder and loads the URL asynchronously.
        /// </summary>
        public void Into(ImageView view)
        {
            view.SetImageDrawable(Blank());
            view.LoadedUrl = url;
        }

        public ViewTarget Into(ViewTarget target)
        {
            var placeholder = options?.placeholder;
            if (placeholder == null && options?.placeholderId > 0)
                try { placeholder = context.Resources.GetDrawable(options.placeholderId); } catch (Exception) { }
            target.OnLoadStarted(placeholder);
            target.OnResourceReady(Blank(), null);
            if (target.View is ImageView iv) iv.LoadedUrl = url;
            return target;
        }
    }

    public abstract class TransitionOptions : Java.Lang.Object { }

    public class GenericTransitionOptions : TransitionOptions
    {
        public static GenericTransitionOptions With(int viewAnimationId) => new GenericTransitionOptions();
    }
}

namespace Com.Bumptech.Glide.Request
{
    public class RequestOptions : Java.Lang.Object
    {
        internal int placeholderId;
        internal Drawable placeholder;

        public RequestOptions Placeholder(int resourceId) { placeholderId = resourceId; return this; }
        public RequestOptions Placeholder(Drawable drawable) { placeholder = drawable; return this; }
        /// <summary>
        /// These return this and change nothing, whereas real Glide adds the crop or
        /// transformations to the options.
        /// </summary>
        public RequestOptions CenterCrop() => this;
        public RequestOptions CenterInside() => this;
        public RequestOptions CircleCrop() => this;
        public RequestOptions Transform(ITransformation transformation) => this;
        public RequestOptions Transforms(params ITransformation[] transformations) => this;
    }
}

namespace Com.Bumptech.Glide.Request.Transition
{
    public interface ITransition { }
}

namespace Com.Bumptech.Glide.Request.Target
{
    public abstract class ViewTarget : Java.Lang.Object
    {
        protected ViewTarget(Java.Lang.Object view) { View = (global::Android.Views.View)view; }
        public global::Android.Views.View View { get; }
        public virtual void OnLoadStarted(Drawable placeholder) { }
        public abstract void OnResourceReady(Java.Lang.Object resource, Com.Bumptech.Glide.Request.Transition.ITransition transition);
    }
}

namespace Com.Bumptech.Glide.Load
{
    public interface ITransformation { }
}

namespace Com.Bumptech.Glide.Load.Engine.Bitmap_recycle
{
    public interface IBitmapPool
    {
        global::Android.Graphics.Bitmap Get(int width, int height, global::Android.Graphics.Bitmap.Config config);
    }
}

namespace Com.Bumptech.Glide.Load.Resource.Bitmap
{
    using Com.Bumptech.Glide.Load.Engine.Bitmap_recycle;
    using Java.Security;
    using GBitmap = global::Android.Graphics.Bitmap;

    public abstract class BitmapTransformation : Java.Lang.Object, ITransformation
    {
        protected BitmapTransformation() { }
        protected BitmapTransformation(Context context) { }
        protected abstract GBitmap Transform(IBitmapPool pool, GBitmap toTransform, int outWidth, int outHeight);
        public abstract void UpdateDiskCacheKey(MessageDigest messageDigest);
    }

    public class CenterCrop : BitmapTransformation
    {
        /// <summary>
        /// Returns the input bitmap unchanged, where the real CenterCrop scales and crops it to
        /// outWidth by outHeight.
        /// </summary>
        protected override GBitmap Transform(IBitmapPool pool, GBitmap toTransform, int outWidth, int outHeight) => toTransform;
        public override void UpdateDiskCacheKey(MessageDigest messageDigest) { }
    }

    public class RoundedCorners : BitmapTransformation
    {
        public RoundedCorners(Context context, int roundingRadius) : base(context) { RoundingRadius = roundingRadius; }
        public int RoundingRadius { get; }
        /// <summary>
        /// Rounds nothing, whereas the real RoundedCorners draws the bitmap with corners of
        /// RoundingRadius.
        /// </summary>
        protected override GBitmap Transform(IBitmapPool pool, GBitmap toTransform, int outWidth, int outHeight) => toTransform;
        public override void UpdateDiskCacheKey(MessageDigest messageDigest) { }
    }
}
