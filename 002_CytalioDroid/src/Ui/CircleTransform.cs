/*
 * Glide bitmap transformation that crops an image to its centered square and paints that square as
 * an anti-aliased circle onto a square bitmap. The output bitmap is taken from Glide's pool when
 * one of the right size exists, otherwise newly allocated.
 */
using Android.Content;
using Android.Graphics;
using Com.Bumptech.Glide.Load;
using Com.Bumptech.Glide.Load.Engine.Bitmap_recycle;
using Com.Bumptech.Glide.Load.Resource.Bitmap;
using Java.Security;
using System;
using System.Text;

namespace Cytalio.Droid.Ui {
    public class CircleTransform : BitmapTransformation {
        public CircleTransform(Context context) : base(context) {}

        protected override Bitmap Transform(IBitmapPool pool, Bitmap toTransform, int outWidth, int outHeight) {
            return circleCrop(pool, toTransform);
        }

        private static Bitmap circleCrop(IBitmapPool pool, Bitmap source) {
            if (source == null) return null;

            // Centers the square crop: a 300x200 source gives size 200, x = 50, y = 0.
            int size = Math.Min(source.Width, source.Height);
            int x = (source.Width - size) / 2;
            int y = (source.Height - size) / 2;

            Bitmap squared = Bitmap.CreateBitmap(source, x, y, size, size);

            // Reuses a pooled bitmap of matching size and config; a null from the pool means a new
            // one is allocated.
            Bitmap result = pool.Get(size, size, Bitmap.Config.Argb8888);
            if (result == null) {
                result = Bitmap.CreateBitmap(size, size, Bitmap.Config.Argb8888);
            }

            Canvas canvas = new Canvas(result);
            Paint paint = new Paint();
            // The shader paints the squared image; clamp tiling never shows because the circle
            // lies inside the size x size square.
            paint.SetShader(new BitmapShader(squared, Shader.TileMode.Clamp, Shader.TileMode.Clamp));
            paint.AntiAlias = true;
            // Center and radius are both half the side, so the circle touches all four edges.
            float r = size / 2f;
            canvas.DrawCircle(r, r, r, paint);
            return result;
        }

        public override void UpdateDiskCacheKey(MessageDigest messageDigest) {
            // The cache key is the class name alone, so every CircleTransform instance shares
            // cached results.
            messageDigest.Update(Encoding.UTF8.GetBytes(Class.Name));
        }
    }
}
