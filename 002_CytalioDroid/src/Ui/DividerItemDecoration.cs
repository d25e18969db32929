/*
 * RecyclerView item decoration that holds a divider drawable, either the line_divider resource or
 * one chosen by resource id.
 */
using Android.Content;
using Android.Graphics.Drawables;
using Android.Graphics;
using Android.Views;
using Android.Support.V7.Widget;
using Android;
using Android.Support.V4.Content;

namespace Cytalio.Droid.Ui
{
    public class DividerItemDecoration : RecyclerView.ItemDecoration {
        private Drawable divider;

        public DividerItemDecoration (Context context)
        {
            divider = context.Resources.GetDrawable (Resource.Drawable.line_divider);
        }

        public DividerItemDecoration(Context context, int resId)
        {
            // ContextCompat resolves the drawable consistently across API levels, unlike the
            // direct Resources call above.
            divider = ContextCompat.GetDrawable(context, resId);
        }
    }
}
