/*
 * Pages through the ideas of one category. It asks Ideas.FindIdeasCategory for the current page
 * and advances the page after each result. A negative id fetches nothing and shows an empty list.
 */
using System.Collections.Generic;
using Cytalio.Droid.Views;
using Cytalio.Models.Api;
using static Cytalio.Models.Api.Comments;
using static Cytalio.Models.Api.Comments.CommentsData;

namespace Cytalio.Droid.Presenters
{
    public class CategoryIdeasListPresenter : RecyclerListPresenter<IdeaDataModel>
    {
        public int id { get; }
        Ideas Idea = new Ideas();
        private int page { get; set; }
        public CategoryIdeasListPresenter(int id) : base(false)
        {
            this.id = id;

            page = 1;
        }
        protected override void loadData()
        {
            if (id >= 0)
            {
                Idea.FindIdeasCategory(this, id.ToString(), page.ToString());
            }
            else
            {
                Model = new List<IdeaDataModel>();
                UpdateView();
            }
        }
        public override void Refresh()
        {
            // Starts over from page 1 with a new Ideas instance and clears the end flag so that
            // loading resumes.
            Idea = new Ideas();
            page = 1;
            isLoadingEnd = false;
            base.Refresh();
        }

        protected override void HandleResult(object result)
        {
            base.HandleResult(result);
            // The page also advances after a null result, which the base has already marked as the
            // end of loading.
            page++;
        }
    }
}
