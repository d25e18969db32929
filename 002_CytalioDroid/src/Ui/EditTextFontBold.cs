/*
 * EditText that applies a shared typeface in each constructor. The font named by
 * Utils.RobotoRegular is loaded once into this class's own static field.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Widget;
using Cytalio.Droid.Tools;

namespace Cytalio.Droid.Ui {
    public class EditTextFontBold : EditText
    {
        /// <summary>
        /// Shared by every EditTextFontBold; null until the first instance loads it.
        /// </summary>
        public static Typeface FONT_NAME;
     
        public EditTextFontBold (Context context) : base (context)
        {
            CreateFont ();
		}
 
        public EditTextFontBold (Context context, IAttributeSet attrs) : base (context, attrs)
        {
            CreateFont ();
		}
 
        public EditTextFontBold (Context context, IAttributeSet attrs, int defStyle) : base (context, attrs, defStyle)
        {
            CreateFont();
		}

        void CreateFont ()
        {
            if (FONT_NAME == null) {
                // Only the first call reads the asset; later instances reuse it.
                FONT_NAME = Typeface.CreateFromAsset (Context.Assets, "fonts/" + Utils.RobotoRegular);
            }
            SetTypeface (FONT_NAME, TypefaceStyle.Normal);
        }
    }
}
