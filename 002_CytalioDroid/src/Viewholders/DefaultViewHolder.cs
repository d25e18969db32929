/*
 * Wraps a row view for a recycler list, with no binding logic of its own.
 */
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

namespace Cytalio.Droid.Viewholders
{
    class DefaultViewHolder : RecyclerView.ViewHolder
    {
        public DefaultViewHolder(View itemView) : base(itemView)
        {
        }
    }
}
