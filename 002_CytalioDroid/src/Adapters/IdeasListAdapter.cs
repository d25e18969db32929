/*
 * Shows a list of ideas with a loading footer and ad banners mixed in. Any entry whose id is 0 is
 * a placeholder that becomes a banner row. UpdateData replaces the list and then creates one
 * AdContainer per placeholder index. Each container preloads its AdView hidden and, once loading
 * succeeds or fails, asks the adapter to rebind that position. Diffs run against the nested
 * IdeaListDiffCallback on a background task, and DispatchUpdates swaps the list in.
 */
using Android.Content;
using Android.Gms.Ads;
using Android.Support.V7.Util;
using Android.Support.V7.Widget;
using Android.Views;
using Cytalio.Droid.Viewholders;
using Cytalio.Models.Api;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AppCenter.Crashes;

namespace Cytalio.Droid.Adapters
{
    class IdeasListAdapter : RecyclerListAdapter<IdeaDataModel>
    {
        /// <summary>
        /// The value 2 avoids the base's item (0) and loading (1) view types.
        /// </summary>
        protected int VIEW_TYPE_ADS = 2;
        /// <summary>
        /// Ads are keyed by adapter position, not by idea, so they stay at their index when rows
        /// shift.
        /// </summary>
        protected List<AdContainer> AdData = new List<AdContainer>();

        protected readonly IdeaListDiffCallback DiffCallback = new IdeaListDiffCallback();

        public IdeasListAdapter(Context ctx, int layoutId, View.IOnClickListener onClickListener)
            : base(ctx, layoutId, onClickListener)
        {
            SetLoadingMoreEnabled(true);
        }

        public override async void UpdateData(List<IdeaDataModel> data)
        {
            base.UpdateData(data);
            ApplyAds(data);
        }

        protected Task<DiffUtil.DiffResult> CalculateDiff(DiffUtil.Callback cb)
        {
            // DiffUtil.CalculateDiff runs on a thread-pool task with move detection turned on,
            // using the adapter's DiffCallback field.
            return Task.Run(() =>
            {
                return DiffUtil.CalculateDiff(DiffCallback, true);
            });
        }

        protected void ApplyAds(List<IdeaDataModel> data)
        {
            foreach (IdeaDataModel ideaDataModel in data.Where(ideaDataModel => ideaDataModel.id == 0))
            {
                InitAd(data.IndexOf(ideaDataModel));
            }
        }

        protected void ApplyDiffResult(List<IdeaDataModel> newItems, DiffUtil.DiffResult diffResult)
        {
            DispatchUpdates(newItems, diffResult);
        }

        protected void DispatchUpdates(List<IdeaDataModel> newItems, DiffUtil.DiffResult diffResult)
        {
            // _data is assigned before the updates are dispatched, so the bind calls triggered by
            // DispatchUpdatesTo already read the new list.
            _data = newItems;
            diffResult?.DispatchUpdatesTo(this);
        }

        private void InitAd(int index)
        {
            // A position that already has an ad keeps it, so repeated UpdateData calls do not
            // build or load a second banner there.
            if (AdData.Exists(x => x.AdapterPosition == index))
            {
                return;
            }

            AdContainer ad = new AdContainer(_ctx, this)
            {
                AdapterPosition = index,
                ViewAd = new AdView(_ctx)
                {
                    AdSize = AdSize.LargeBanner,
                    AdUnitId = _ctx.GetString(Resource.String.tempAdsKey)
                }
            };

            // The banner starts loading at once but stays hidden until AdLoadedAction makes it
            // visible.
            ad.ViewAd.LoadAd(new AdRequest.Builder().Build());
            ad.ViewAd.Visibility = ViewStates.Gone;
            AdData.Add(ad);
        }

        /// <summary>
        /// This overload replaces RecyclerView's default, which would forward to the two-argument
        /// one, so all binding for this adapter happens here. The loading footer matches neither
        /// branch and is not filled.
        /// </summary>
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position, System.Collections.Generic.IList<Java.Lang.Object> payloads)
        {

            if (GetItemViewType(position) == VIEW_TYPE_ADS)
            {
                ((IFillable<AdView>)(holder)).fill(AdData?.FirstOrDefault(x => x.AdapterPosition == position)?.ViewAd);
            }

            if (GetItemViewType(position) == VIEW_TYPE_ITEM)
            {
                ((IFillable<IdeaDataModel>)(holder)).fill(_data.ElementAt(position));
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            if (viewType == VIEW_TYPE_ADS)
            {
                View view = LayoutInflater.From(parent.Context)
                        .Inflate(Resource.Layout.item_banner, parent, false);
                _viewHolder =
                    ViewHolderFactory.createViewHolder(Resource.Layout.item_banner, view, _ctx, null) as RecyclerView.ViewHolder;
            }
            else
            {
                return base.OnCreateViewHolder(parent, viewType);
            }

            return _viewHolder;
        }

        public override int GetItemViewType(int position)
        {
            // Only indexes inside the data can be ads. The footer index equals _data.Count and
            // goes to the base, which returns the loading type.
            if (position < _data.Count)
                return _data[position].id == 0 ? VIEW_TYPE_ADS : base.GetItemViewType(position);

            return base.GetItemViewType(position);
        }

        public class IdeaListDiffCallback : DiffCallback<IdeaDataModel>
        {
            /// <summary>
            /// Compares whole ideas by their JSON form, so a difference in any serialized field
            /// marks a change. A serialization error is reported to App Center and counted as
            /// changed.
            /// </summary>
            public override bool AreContentsTheSame(IdeaDataModel oldItem, IdeaDataModel newItem)
            {
                try
                {
                    string oldJson = JsonConvert.SerializeObject(oldItem);
                    string newJson = JsonConvert.SerializeObject(newItem);

                    return oldJson.Equals(newJson);
                }
                catch (Exception e)
                {
                    Microsoft.AppCenter.Crashes.Crashes.TrackError(e);
                }

                return false;
            }

            /// <summary>
            /// Unlike IdeaItemsDiffCallback, two id-0 ad placeholders count as the same item here.
            /// </summary>
            public override bool AreItemsTheSame(IdeaDataModel oldItem, IdeaDataModel newItem)
            {
                try
                {
                    return oldItem?.id == newItem?.id;
                }
                catch (Exception e)
                {
                    Microsoft.AppCenter.Crashes.Crashes.TrackError(e);
                }

                return false;
            }
        }

        public class AdContainer
        {
            readonly AdViewCallbackListener _listener;
            AdView _view;

            public AdView ViewAd
            {
                get => _view;
                // Setting the view attaches _listener. The constructor creates _listener before
                // the object initializer assigns ViewAd, so the listener is ready at that point.
                set
                {
                    _view = value;
                    _view.AdListener = _listener;
                }
            }

            public int AdapterPosition { get; set; }

            public AdContainer(Context ctx, IdeasListAdapter adapter)
            {
                // Both callbacks adjust visibility and rebind AdapterPosition, so the banner row
                // redraws in its shown or hidden state. A failed ad is also disabled.
                _listener = new AdViewCallbackListener(ctx, false)
                {
                    AdLoadedAction = () =>
                    {
                        if (ViewAd.Visibility == ViewStates.Gone) ViewAd.Visibility = ViewStates.Visible;
                        adapter.NotifyItemChanged(AdapterPosition);
                    },
                    AdFailedToLoadAction = () =>
                    {
                        if (ViewAd.Visibility == ViewStates.Visible) ViewAd.Visibility = ViewStates.Gone;
                        ViewAd.Enabled = false;
                        adapter.NotifyItemChanged(AdapterPosition);
                    },
                };
            }
        }
    }
}
