/*
 * Presents ideas ranked by rating for the time value given at construction, which goes unchanged
 * to the ratings request on each load; Refresh swaps in a new Ideas instance before the base
 * refresh reloads.
 */
using Cytalio.Droid.Views;
using static Android.Support.V7.Widget.RecyclerView;
using Android.Support.V7.Widget;
using Android.Widget;
using Android.Support.V4.Widget;
using Android.Views;
using Cytalio.Models.Api;

namespace Cytalio.Droid.Presenters
{
    public class RatingIdeasListPresenter : RecyclerListPresenter<IdeaDataModel>
    {
        private Ideas Idea = new Ideas();

        public RatingIdeasListPresenter(string time) : base(true)
        {
            this.time = time;
        }

        protected override void loadData()
        {
            Idea.FindIdeasRating(this, this.time);
        }

        public override void Refresh()
        {
            Idea = new Ideas();
            base.Refresh();
        }

        public string time { get; set; }
    }
}
