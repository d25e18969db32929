/*
 * Drives a RecyclerView listing an idea's comments with a header row in front of them. Adapter
 * position 0 is the header, bound from IdeaDetails. Comment i sits at position i + 1, so every
 * call that goes back to the base list shifts the position by one. A comment flagged needLoader is
 * shown as a "load previous" row. The base class's loading footer still follows the last comment.
 */
using Android.Content;
using Android.Support.V7.Widget;
using Android.Views;
using Cytalio.Droid.Viewholders;
using Cytalio.Models.Api;
using static Cytalio.Models.Api.Comments.CommentsData;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cytalio.Droid.Adapters
{
    class CommentsListAdapter : RecyclerListAdapter<Comment>
    {
        /// <summary>
        /// Header data, rebound at position 0 through UpdateHeader.
        /// </summary>
        public IdeaDetailsModel IdeaDetails;
        readonly IOnEventListener _onEventListener;

        /// <summary>
        /// VIEW_TYPE_ITEM is never assigned and stays 0, and the base sets VIEW_TYPE_LOADING to 1,
        /// so 2 and 3 keep all four view types distinct.
        /// </summary>
        protected int VIEW_TYPE_LOAD_PREVIOUS = 0x02;
        protected int VIEW_TYPE_HEADER = 0x03;

        /// <summary>
        /// Passes a null click listener to the base. Item and loader rows get _onEventListener
        /// through ViewHolderFactory instead.
        /// </summary>
        public CommentsListAdapter(Context ctx, int layoutId, IOnEventListener onEventListener) : base(ctx, layoutId, null)
        {
            this._onEventListener = onEventListener;
        }

        public void UpdateHeader(IdeaDetailsModel model)
        {
            IdeaDetails = model;
            NotifyItemChanged(0);
        }

        /// <summary>
        /// A null list keeps the current one. Only the row for `position` is rebound, one step down
        /// because of the header.
        /// </summary>
        public void UpdateData(List<Comment> data, int position)
        {
            _data = data ?? _data;
            NotifyItemChanged(position + 1);
        }

        public override void RemoveItem(int position)
        {
            _data.RemoveAt(position);
            NotifyItemRemoved(position + 1);
        }

        /// <summary>
        /// The + 1 is the header. For example, 5 comments with the footer on give 5 + 1 + 1 = 7
        /// rows.
        /// </summary>
        public override int ItemCount => _data.Count() + LoadingMoreCount + 1;

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            if (viewType == VIEW_TYPE_LOAD_PREVIOUS)
            {
                View view = LayoutInflater.From(parent.Context)
                        .Inflate(Resource.Layout.item_comment_preprev_loader, parent, false);
                _viewHolder = ViewHolderFactory.createViewHolder(Resource.Layout.item_comment_preprev_loader, view, _ctx, _onEventListener)
                    as RecyclerView.ViewHolder;
            }
            else if (viewType == VIEW_TYPE_HEADER)
            {
                View view = LayoutInflater.From(parent.Context)
                        .Inflate(Resource.Layout.comment_header, parent, false);
                _viewHolder =
                    ViewHolderFactory.createViewHolder(Resource.Layout.comment_header, view, _ctx, null) as
                        RecyclerView.ViewHolder;
            }
            else if (viewType == VIEW_TYPE_ITEM)
            {
                View view = LayoutInflater.From(parent.Context)
                        .Inflate(_layoutId, parent, false);
                _viewHolder =
                    ViewHolderFactory.createViewHolder(_layoutId, view, _ctx, _onEventListener) as RecyclerView.ViewHolder;
            }
            else
            {
                // This branch is only reached for the base's loading type, which the base builds
                // as a progress-loader row.
                return base.OnCreateViewHolder(parent, viewType);
            }

            return _viewHolder;
        }

        /// <summary>
        /// FindIndex returns -1 when no comment matches, so the result is then 0, the header's
        /// position. Loader placeholders that share the id are skipped.
        /// </summary>
        public int GetCommentPositionById(int idComment)
        {
            return _data.FindIndex(x => x.id == idComment && x.needLoader != true) + 1;
        }

        public override int GetItemViewType(int position)
        {
            if (position == 0)
                return VIEW_TYPE_HEADER;
            // The bounds check keeps the footer position (position - 1 == _data.Count) from
            // indexing past the list.
            if (position - 1 < _data.Count && _data[position - 1].needLoader) return VIEW_TYPE_LOAD_PREVIOUS;

            // The base counts without the header. With 5 comments, position 6 becomes 5, which
            // equals LoadingMorePosition, so it is the loading row.
            return base.GetItemViewType(position - 1);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            if (position == 0)
            {
                if (holder is IFillable<IdeaDetailsModel>)
                    ((IFillable<IdeaDetailsModel>) holder).fill(IdeaDetails);
            }
            else {
                base.OnBindViewHolder(holder, position - 1);
            }
        }
    }
}
