/*
 * Compares ideas for DiffUtil. Two ideas count as the same item when their nonzero ids match.
 * Their contents match only when crop image, title, description and the three counters are equal.
 */
using Cytalio.Models.Api;
using Newtonsoft.Json;
using System;
using Microsoft.AppCenter.Crashes;

namespace Cytalio.Droid.Adapters
{
    public class IdeaItemsDiffCallback : DiffCallback<IdeaDataModel>
    {
        /// <summary>
        /// Any null among the crop, title or description on either side makes the ?.Equals test
        /// fail, so that idea is reported as changed.
        /// </summary>
        public override bool AreContentsTheSame(IdeaDataModel oldItem, IdeaDataModel newItem)
        {
            if (oldItem?.image?.album_crop?.Equals(newItem?.image?.album_crop) != true)
                return false;
            if (oldItem?.title?.Equals(newItem?.title) != true)
                return false;
            if (oldItem?.desc?.Equals(newItem?.desc) != true)
                return false;
            if (oldItem?.comments_count != newItem?.comments_count)
                return false;
            if (oldItem?.likes != newItem?.likes)
                return false;
            if (oldItem?.dislikes != newItem?.dislikes)
                return false;
            return true;
        }

        public override bool AreItemsTheSame(IdeaDataModel oldItem, IdeaDataModel newItem)
        {
            // An id of 0, which IdeasListAdapter uses for ad rows, never matches anything. Such
            // rows are treated as removed and reinserted rather than kept in place.
            if (oldItem?.id == 0 || newItem?.id == 0)
                return false;
            return oldItem?.id == newItem?.id;
        }
    }
}
