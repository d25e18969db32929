/*
 * TextView that applies a shared typeface in each constructor. The font named by
 * Utils.RobotoRegular is read from assets once and cached statically for all instances and
 * subclasses.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using Cytalio.Droid.Tools;

namespace Cytalio.Droid.Ui {
    class TextViewFont : TextView
    {
        /// <summary>
        /// Shared by every TextViewFont and subclass; null until the first instance loads it.
        /// </summary>
        public static Typeface FONT_NAME;
     
        public TextViewFont (Context context) : base (context)
        {
            CreateFont ();
        }
 
        public TextViewFont (Context context, IAttributeSet attrs) : base (context, attrs)
        {
            CreateFont ();
        }
 
        public TextViewFont (Context context, IAttributeSet attrs, int defStyle) : base (context, attrs, defStyle)
        {
            CreateFont ();
        }

        void CreateFont ()
        {
            if (FONT_NAME == null) {
                // Only the first call reads the asset; later views reuse the cached Typeface.
                FONT_NAME = Typeface.CreateFromAsset (Context.Assets, "fonts/" + Utils.RobotoRegular);
            }
            SetTypeface (FONT_NAME, TypefaceStyle.Normal);
        }
    }
}
