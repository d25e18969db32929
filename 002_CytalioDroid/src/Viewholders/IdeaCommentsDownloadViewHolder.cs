/*
 * Shows a recycler row that, when tapped, asks the listener to load comments, passing the bound
 * comment and the row's adapter position.
 */
using Android.Content;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using static Cytalio.Models.Api.Comments;

namespace Cytalio.Droid.Viewholders
{
    class IdeaCommentsDownloadViewHolder : RecyclerView.ViewHolder, IFillable<CommentsData.Comment>, View.IOnClickListener
    {
        Context ctx;
        View view;
        CommentsData.Comment model;
        IOnEventListener listener;

        public IdeaCommentsDownloadViewHolder(View itemView, Context ctx, IOnEventListener listener) : base(itemView)
        {
            this.ctx = ctx;
            this.view = itemView;
            this.listener = listener;
        }

        /// <summary>
        /// Only stores the model and registers the click, so a recycled holder reports whichever
        /// comment it was last filled with.
        /// </summary>
        public void fill(CommentsData.Comment model)
        {
            this.model = model;
            view.SetOnClickListener(this);
        }

        public void OnClick(View v)
        {
            // AdapterPosition is read at tap time, so it reflects where the row is now, not where
            // it was bound.
            listener.OnEvent(EventName.LoadComments, model, AdapterPosition);
        }
    }
}
