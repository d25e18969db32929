/*
 * TextView that applies a shared typeface in each constructor. The font named by Utils.RobotoBlack
 * is read from assets once and cached statically.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using Cytalio.Droid.Tools;

namespace Cytalio.Droid.Ui {
    class TextViewFontBold : TextView
    {
        /// <summary>
        /// Shared by every TextViewFontBold; null until the first instance loads it.
        /// </summary>
        public static Typeface FONT_NAME;

        public TextViewFontBold(Context context) : base(context) {
            CreateFont();
        }

        public TextViewFontBold(Context context, IAttributeSet attrs) : base(context, attrs) {
            CreateFont();
        }

        public TextViewFontBold(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) {
            CreateFont();
        }

        void CreateFont() {
            if (FONT_NAME == null) {
                // Only the first call reads the asset; later views reuse it.
                FONT_NAME = Typeface.CreateFromAsset(Context.Assets, "fonts/" + Utils.RobotoBlack);
            }
            SetTypeface(FONT_NAME, TypefaceStyle.Normal);
        }
    }
}
