/*
 * Item animator that reports every updated view holder as reusable, so change animations keep the
 * existing holder.
 */
using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;

namespace Cytalio.Droid.Ui
{
    public class RecyclerItemAnimator : DefaultItemAnimator
    {
        public override bool CanReuseUpdatedViewHolder(RecyclerView.ViewHolder viewHolder)
        {
            return true;
        }
    }
}
