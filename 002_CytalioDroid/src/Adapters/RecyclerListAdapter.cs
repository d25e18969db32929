/*
 * Forms the generic RecyclerView adapter base for a list of models. It can add one "loading more"
 * footer row after the last item. Items are bound through IFillable holders made by
 * ViewHolderFactory, and every non-item view type becomes a progress-loader row. The footer's
 * presence is computed from _loadingMore and the list size, and SetLoadingMoreEnabled sends the
 * matching insert or remove notice.
 */
using Android.Content;
using Android.Support.V7.Widget;
using Android.Views;
using Cytalio.Droid.Viewholders;
using Cytalio.Models.Api;
using System.Collections.Generic;
using System.Linq;

namespace Cytalio.Droid.Adapters
{
    public class RecyclerListAdapter<M> : RecyclerView.Adapter
    {
        /// <summary>
        /// Subclasses assign and index this list directly. Positions here map one to one onto
        /// adapter positions unless a subclass offsets them.
        /// </summary>
        protected List<M> _data = new List<M>();

        /// <summary>
        /// Left unassigned, so it is 0.
        /// </summary>
        protected int VIEW_TYPE_ITEM;

        protected int VIEW_TYPE_LOADING = 0x01;
        /// <summary>
        /// Holds the holder most recently built by OnCreateViewHolder.
        /// </summary>
        protected RecyclerView.ViewHolder _viewHolder;
        protected readonly int _layoutId;
        protected readonly View.IOnClickListener _onClickListener;
        protected readonly Context _ctx;

        private bool _loadingMore;
        bool _loadingEnd;

        public RecyclerListAdapter(Context ctx, int layoutId, View.IOnClickListener onClickListener)
        {
            _ctx = ctx;
            _layoutId = layoutId;
            _onClickListener = onClickListener;
        }

        public virtual void UpdateData(List<M> Data)
        {
            // A null argument keeps the current list, and a full refresh follows either way.
            _data = Data ?? _data;
            NotifyDataSetChanged();
        }

        public override int ItemCount => (_data?.Count ?? 0) + LoadingMoreCount;

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            if (holder is IFillable<M>)
            {
                ((IFillable<M>)(holder)).fill(_data.ElementAt(position));
            }
        }

        /// <summary>
        /// Any type other than VIEW_TYPE_ITEM, whether the footer or a subclass's type, falls to
        /// the progress-loader row. Only item rows get the click listener.
        /// </summary>
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            if (viewType == VIEW_TYPE_ITEM)
            {
                View view = LayoutInflater.From(parent.Context)
                        .Inflate(_layoutId, parent, false);
                view.SetOnClickListener(_onClickListener);
                _viewHolder =
                    ViewHolderFactory.createViewHolder(_layoutId, view, _ctx, null) as RecyclerView.ViewHolder;
            }
            else
            {
                View view = LayoutInflater.From(parent.Context)
                        .Inflate(Resource.Layout.progress_loader_item, parent, false);
                _viewHolder = new DefaultViewHolder(view);
            }

            return _viewHolder;
        }

        public void ItemRemoved(RecyclerView.ViewHolder viewHolder)
        {
            // Uses the holder's adapter position directly as the list index, with no offset.
            var position = viewHolder.AdapterPosition;
            _data.RemoveAt(position);
            NotifyItemRemoved(position);
        }

        public virtual void RemoveItem(int position)
        {
            _data.RemoveAt(position);
            NotifyItemRemoved(position);
        }

        public void RestoreItem(M item, int position)
        {
            _data.Insert(position, item);
            NotifyItemInserted(position);
        }

        public override int GetItemViewType(int position)
        {
            if (LoadingMoreCount > 0 && position == LoadingMorePosition)
                return VIEW_TYPE_LOADING;
            else
                return VIEW_TYPE_ITEM;
        }

        public bool IsLoadingEnd
        {
            get { return _loadingEnd; }
            // Setting true also removes the footer. Setting false does not bring it back, which
            // needs SetLoadingMoreEnabled(true).
            set
            {
                _loadingEnd = value;
                if (value) SetLoadingMoreEnabled(false);
            }
        }

        public void SetLoadingMoreEnabled(bool enable)
        {
            // The count is read before and after the flag changes, so a notice is sent only on a
            // real change. For example, with 10 items, enabling inserts at position 10 and
            // disabling removes it. With an empty list both counts are 0 and nothing is sent.
            var loadingMoreCount = LoadingMoreCount;
            _loadingMore = enable;
            var newLoadingCount = LoadingMoreCount;

            if (loadingMoreCount == 1)
            {
                if (newLoadingCount == 0)
                {
                    NotifyItemRemoved(LoadingMorePosition);
                }
            }
            else if (newLoadingCount == 1)
            {
                NotifyItemInserted(LoadingMorePosition);
            }
        }

        /// <summary>
        /// The footer always follows the last item, so its position is the item count.
        /// </summary>
        public int LoadingMorePosition => _data?.Count ?? 0;

        public int LoadingMoreCount
        {
            get
            {
                if (!_loadingMore) return 0;
                // An empty list gets no footer even when loading more is on.
                if (_data?.Count == 0) return 0;
                return 1;
            }
        }
    }
}
