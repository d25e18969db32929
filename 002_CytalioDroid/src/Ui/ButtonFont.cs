/*
 * Button that applies a shared typeface and a fixed visual style in each of its three
 * constructors, so it looks the same whether created in code or inflated from XML. The font file
 * named by Utils.RobotoRegular is read from assets once and cached in a static field that every
 * later instance reuses.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Widget;

namespace Cytalio.Droid.Ui
{
    public class ButtonFont : Button
    {
        /// <summary>
        /// Shared by all ButtonFont instances; stays null until the first constructed button loads
        /// it.
        /// </summary>
        public static Typeface FONT_NAME;

        public ButtonFont (Context context) : base (context)
        {
            CreateFont ();
            setStyle();
        }
 
        public ButtonFont (Context context, IAttributeSet attrs) : base (context, attrs)
        {
            CreateFont ();
            setStyle();
        }
 
        public ButtonFont (Context context, IAttributeSet attrs, int defStyle) : base (context, attrs, defStyle)
        {
            CreateFont ();
            setStyle();
        }

        void CreateFont ()
        {
            if (FONT_NAME == null) {
                // Only the first call reads the asset; later buttons reuse the cached Typeface.
                FONT_NAME = Typeface.CreateFromAsset (Context.Assets, "fonts/" + Tools.Utils.RobotoRegular);
            }
            SetTypeface (FONT_NAME, TypefaceStyle.Normal);
        }

        private void setStyle(){
            SetBackgroundDrawable(Resources.GetDrawable(Resource.Drawable.button_background));
            SetTextColor(Resources.GetColor(Resource.Color.primaryLight));
            SetTextSize(ComplexUnitType.Sp, 17);
            int dpValueWidth = 15;
            int dpValueHeight = 6;
            float d = Resources.DisplayMetrics.Density;
            // Converts dp to px with rounding: at density 2.0, 15 * 2 + 0.5 = 30.5 truncates to 30
            // px; at density 1.5, 22.5 + 0.5 = 23 px.
            int widthPaddingInPx = (int)(dpValueWidth * d + 0.5f);
            int heightPaddingInPx = (int)(dpValueHeight * d + 0.5f);
            SetPadding(widthPaddingInPx, heightPaddingInPx, widthPaddingInPx, heightPaddingInPx);
            // Shadow with radius 1, no horizontal offset and 2 px downward offset.
            SetShadowLayer(1f, 0f, 2f, Resources.GetColor(Resource.Color.button_shadow));
            // Turns off all-caps so labels show exactly as written.
            SetAllCaps(false);
        }
    }
}
