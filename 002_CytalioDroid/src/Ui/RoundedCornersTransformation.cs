/*
 * Glide bitmap transformation that crops an image to its centered square and draws it with rounded
 * corners whose radius scales with the square's size. Its Paint and RectF are created once per
 * instance and reused on each Transform call. Equality, hash and cache key all depend only on the
 * class, so Glide treats every instance as the same transformation.
 */
using Android.Content;
using Android.Graphics;
using Com.Bumptech.Glide.Load;
using Com.Bumptech.Glide.Load.Engine.Bitmap_recycle;
using Com.Bumptech.Glide.Load.Resource.Bitmap;
using Java.Security;
using System;

namespace Cytalio.Droid.Ui {
    class RoundedCornersTransformation : BitmapTransformation {
        IBitmapPool mBitmapPool;
        Paint paint;
        RectF roundRect;
        private static int mRadius = 10;
        /// <summary>
        /// Computed once from mRadius during static initialization.
        /// </summary>
        private static int mDiameter = mRadius * 2;
        private static int mMargin = 0;

        public RoundedCornersTransformation(Context context) : base(context) {
            // Paint and roundRect are reused for each Transform; the shader is replaced on every
            // call.
            this.paint = new Paint();
            paint.AntiAlias=true;
            roundRect = new RectF();
        }

        protected override Bitmap Transform(IBitmapPool pool, Bitmap toTransform, int outWidth, int outHeight)
        {
            return RoundRectCrop(pool, toTransform);
        }

        public override void UpdateDiskCacheKey(MessageDigest messageDigest)
        {
            messageDigest.Update(System.Text.Encoding.UTF8.GetBytes(this.Class.Name));
        }

        private Bitmap RoundRectCrop(IBitmapPool pool, Bitmap source)
        {
            if (source == null)
                return null;


            // Centers the square crop: a 200x300 source gives size 200, x = 0, y = 50.
            int size = Math.Min(source.Width, source.Height);
            int x = (source.Width - size)/2;
            int y = (source.Height - size)/2;

            Bitmap squared = Bitmap.CreateBitmap(source, x, y, size, size);

            // Reuses a pooled bitmap of matching size and config, else allocates one.
            Bitmap result = pool.Get(size, size, Bitmap.Config.Argb8888);
            if (result == null)
            {
                result = Bitmap.CreateBitmap(size, size, Bitmap.Config.Argb8888);
            }

            Canvas canvas = new Canvas(result);
            paint.SetShader(new BitmapShader(squared, Shader.TileMode.Clamp, Shader.TileMode.Clamp));
            roundRect.Set(0,0,size,size);
            // Corner radius uses integer division: a 280 px square gets 20 px corners, and any
            // size under 14 gets square corners.
            canvas.DrawRoundRect(roundRect, size/14, size/14, paint);
            return result;
        }

        public override bool Equals(object o)
        {
            // Every instance is equal to every other, matching the class-name cache key.
            return o is RoundedCornersTransformation;
        }

        public override int GetHashCode()
        {
            // Same hash for all instances, consistent with Equals.
            return this.Class.Name.GetHashCode();
        }
    }
}
