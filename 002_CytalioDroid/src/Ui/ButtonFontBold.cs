/*
 * Button that applies a shared typeface and a fixed style in every constructor, with narrower
 * horizontal padding than ButtonFont. The font named by Utils.RobotoRegular is loaded from assets
 * once and cached in this class's own static field, separate from ButtonFont's.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Widget;

namespace Cytalio.Droid.Ui {
    public class ButtonFontBold : Button
    {
        /// <summary>
        /// Shared by all ButtonFontBold instances; null until the first button loads it.
        /// </summary>
        public static Typeface FONT_NAME;

        public ButtonFontBold (Context context) : base (context)
        {
            CreateFont ();
            setStyle();
        }
 
        public ButtonFontBold (Context context, IAttributeSet attrs) : base (context, attrs)
        {
            CreateFont ();
            setStyle();
        }
 
        public ButtonFontBold (Context context, IAttributeSet attrs, int defStyle) : base (context, attrs, defStyle)
        {
            CreateFont ();
            setStyle();
        }

        void CreateFont ()
        {
            if (FONT_NAME == null) {
                // Only the first constructed button reads the asset; later ones reuse it.
                FONT_NAME = Typeface.CreateFromAsset (Context.Assets, "fonts/" + Tools.Utils.RobotoRegular);
            }
            SetTypeface (FONT_NAME, TypefaceStyle.Normal);
        }

        private void setStyle(){
            SetBackgroundDrawable(Resources.GetDrawable(Resource.Drawable.button_background));
            SetTextColor(Resources.GetColor(Resource.Color.primaryLight));
            SetTextSize(ComplexUnitType.Sp, 17);
            int dpValueWidth = 10;
            int dpValueHeight = 6;
            float d = Resources.DisplayMetrics.Density;
            // At density 2.0: 10 * 2 + 0.5 = 20.5 gives 20 px left and right, and 6 * 2 + 0.5 =
            // 12.5 gives 12 px top and bottom.
            int widthPaddingInPx = (int)(dpValueWidth * d + 0.5f);
            int heightPaddingInPx = (int)(dpValueHeight * d + 0.5f);
            SetPadding(widthPaddingInPx, heightPaddingInPx, widthPaddingInPx, heightPaddingInPx);
            // Shadow with radius 1, no horizontal offset and 2 px downward offset.
            SetShadowLayer(1f, 0f, 2f, Resources.GetColor(Resource.Color.button_shadow));
            // Turns off all-caps so labels show as written.
            SetAllCaps(false);
        }
    }
}
