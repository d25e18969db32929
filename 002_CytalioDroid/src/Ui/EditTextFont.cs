/*
 * EditText that applies a shared typeface in each constructor. The font named by
 * Utils.RobotoRegular is read from assets once and kept in a static field for all instances.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Widget;
using Cytalio.Droid.Tools;

namespace Cytalio.Droid.Ui {
    public class EditTextFont : EditText
    {
        /// <summary>
        /// Shared by every EditTextFont; null until the first instance loads it.
        /// </summary>
        public static Typeface FONT_NAME;
     
        public EditTextFont (Context context) : base (context)
        { 
            CreateFont ();
        }
 
        public EditTextFont (Context context, IAttributeSet attrs) : base (context, attrs)
        { 
            CreateFont ();
        }
 
        public EditTextFont (Context context, IAttributeSet attrs, int defStyle) : base (context, attrs, defStyle)
        { 
            CreateFont ();
        }

        void CreateFont ()
        {
            if (FONT_NAME == null) {
                // Only the first call reads the asset; later fields reuse the cached Typeface.
                FONT_NAME = Typeface.CreateFromAsset (Context.Assets, "fonts/" + Utils.RobotoRegular);
            }
            SetTypeface (FONT_NAME, TypefaceStyle.Normal);
        }
    }
}
