/*
 * Adapts DiffUtil.Callback to typed item lists. Callers load the two snapshots with SetItems, or
 * build a merged list with AddItems. The position-based overrides then look items up in those
 * snapshots and pass them to the typed comparisons that subclasses supply. Both snapshots are
 * private copies that are reused and cleared on each load.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Support.V7.Util;
using Java.Lang;

namespace Cytalio.Droid.Adapters
{
    public abstract class DiffCallback<M> : DiffUtil.Callback
    {
        readonly List<M>
            _oldItems = new List<M>();

        readonly List<M>
            _newItems = new List<M>();

        public override int NewListSize => _newItems?.Count ?? 0;

        public override int OldListSize => _oldItems?.Count ?? 0;

        /// <summary>
        /// Both lists are copied, so later changes to the caller's lists do not affect a diff in
        /// progress.
        /// </summary>
        public void SetItems(List<M> oldItems, List<M> newItems)
        {
            _oldItems.Clear();
            _oldItems.AddRange(oldItems);

            _newItems.Clear();
            _newItems.AddRange(newItems);
        }

        /// <summary>
        /// Builds the new snapshot as old + newItems. When a loading footer is present, the new
        /// items go in before the old list's last entry. For example, old [a, b, L] with new [c, d]
        /// gives [a, b, c, d, L]. The list returned is the internal snapshot itself, which is
        /// cleared by the next SetItems or AddItems call.
        /// </summary>
        public List<M> AddItems(List<M> oldItems, List<M> newItems, bool hasLoadingFooter = false)
        {
            _oldItems.Clear();
            _oldItems.AddRange(oldItems);
            
            _newItems.Clear();
            _newItems.AddRange(oldItems);
            _newItems.InsertRange(oldItems.Count - (hasLoadingFooter && oldItems.Count > 0 ? 1 : 0), newItems);

            return _newItems;
        }

        public override bool AreContentsTheSame(int oldItemPosition, int newItemPosition)
        {
            return AreContentsTheSame(
                _oldItems.ElementAt(oldItemPosition),
                _newItems.ElementAt(newItemPosition)
            );
        }

        public override bool AreItemsTheSame(int oldItemPosition, int newItemPosition)
        {
            return AreItemsTheSame(
                _oldItems.ElementAt(oldItemPosition),
                _newItems.ElementAt(newItemPosition)
            );
        }

        [Android.Support.Annotation.Nullable]
        public override Java.Lang.Object GetChangePayload(int oldItemPosition, int newItemPosition)
        {
            // Uses the typed payload when a subclass gives one, and otherwise defers to DiffUtil's
            // own default.
            return GetChangePayload(
                           _oldItems.ElementAt(oldItemPosition),
                           _newItems.ElementAt(newItemPosition)
                       ) ?? base.GetChangePayload(oldItemPosition, newItemPosition);
        }

        [Android.Support.Annotation.Nullable]
        public virtual Java.Lang.Object GetChangePayload(M oldItem, M newItem)
        {
            return null;
        }

        public abstract bool AreContentsTheSame(M oldItem, M newItem);

        public abstract bool AreItemsTheSame(M oldItem, M newItem);
    }
}
