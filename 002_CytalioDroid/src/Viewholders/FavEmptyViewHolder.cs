/*
 * Sets up the empty-favourites view by drawing an SVG star into it and making a tap on its root
 * call setNavPosition(0, true) on the main activity.
 */
using Android.Content;
using Android.Views;
using Cytalio.Droid.Activities;
using Cytalio.Droid.Tools;

namespace Cytalio.Droid.Viewholders
{
    class FavEmptyViewHolder
    {
        public FavEmptyViewHolder(View view, Context ctx)
        {
            Utils.PutSvg(ctx, view, "fav_empty_star.svg", Resource.Id.ic_star);
            // The cast requires ctx to be a MainActivity, otherwise the tap throws.
            view.FindViewById(Resource.Id.root).Click += (o, e) => {
                ((MainActivity)ctx).setNavPosition(0, true);
            };
        }
    }
}
