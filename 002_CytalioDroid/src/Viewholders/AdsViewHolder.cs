/*
 * Hosts one ad view inside a recycler row: fill empties the row container, detaches the ad from
 * any earlier parent, then adds it, so one ad view can move between rows.
 */
using Android.Content;
using Android.Gms.Ads;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

namespace Cytalio.Droid.Viewholders
{
    class AdsViewHolder : RecyclerView.ViewHolder, IFillable<AdView>
    {
        View view;
        Context ctx;

        public AdsViewHolder(View itemView, Context ctx) : base(itemView)
        {
            this.view = itemView;
            this.ctx = ctx;
            view.Clickable = false;
        }
        public void fill(AdView adView)
        {
            var root = (ViewGroup)this.ItemView;
            if (root.ChildCount > 0)
                root.RemoveAllViews();
            // A view can have only one parent, so adding it while still attached elsewhere would
            // throw.
            if (adView?.Parent != null)
                ((ViewGroup)adView.Parent).RemoveView(adView);
            if (adView != null)
                root.AddView(adView);
        }
    }
}
