/*
 * Item decoration that spaces a RecyclerView grid evenly by setting per-item offsets from the
 * item's column. With includeEdge the outer edges also get spacing; without it only the gaps
 * between items do. includeHeader shifts every position by one before the column is found.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Support.V7.Widget;
using Android;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using static Android.Support.V7.Widget.RecyclerView;

namespace Cytalio.Droid.Ui {
    public class GridSpacingItemDecoration : RecyclerView.ItemDecoration 
    {
        private Context context;
        private int spanCount;
        private int spacing;
        private bool includeEdge;
        /// <summary>
        /// When true, positions are shifted by one before the column and row checks.
        /// </summary>
        private bool includeHeader;
        
        public GridSpacingItemDecoration(int spanCount, int spacing, bool includeEdge, Context context = null)
        {
            this.spanCount = spanCount;
            this.spacing = spacing;
            this.includeEdge = includeEdge;
            this.includeHeader = false;
            this.context = context;
        }

        public GridSpacingItemDecoration(int spanCount, int spacing, bool includeEdge, bool includeHeader) : this(spanCount, spacing, includeEdge)
        {
            this.includeHeader = includeHeader;
        }

        public override void GetItemOffsets (Rect outRect, View view, RecyclerView parent, RecyclerView.State state) {

            // Adapter position of this child; column and first-row tests below derive from it.
            int position = parent.GetChildPosition (view); // item position

            if (includeHeader) {
                position += 1;
            }
            // With spanCount 3, position 7 falls in column 1; with includeHeader it becomes 8,
            // column 2.
            int column = position % spanCount; // item column

            if (includeEdge) {
                // spanCount 3, spacing 30: columns get left/right 30/10, 20/20, 10/30, so each
                // inner gap and each outer edge is 30.
                outRect.Left = spacing - column * spacing / spanCount;
                outRect.Right = (column + 1) * spacing / spanCount;

                // Only the first row gets top spacing; every row gets bottom spacing, so rows are
                // one spacing apart.
                if (position < spanCount) { // top edge
                    outRect.Top = spacing;
                }
                outRect.Bottom = spacing;
            }
            else {
                // spanCount 3, spacing 30: columns get left/right 0/20, 10/10, 20/0, so inner gaps
                // are 30 and outer edges 0.
                outRect.Left = column * spacing / spanCount;
                outRect.Right = spacing - (column + 1) * spacing / spanCount;
                // The first row gets no top spacing; every later row gets spacing above it.
                if (position >= spanCount) {
                    outRect.Top = spacing;
                }
            }
        }
    }
}
