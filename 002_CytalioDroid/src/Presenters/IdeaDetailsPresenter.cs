/*
 * Loads the details of one idea by its numeric id, sent to the API as a string, and shows the
 * returned IdeaDetailsModel once both model and view are present; errors get only the base
 * presenter's handling.
 */
using Cytalio.Models.Api;
using Cytalio.Models.Db;
using Cytalio.Droid.Views;
using Newtonsoft.Json;
using Cytalio.Droid.Tools;
using Cytalio.Droid.Viewholders;

namespace Cytalio.Droid.Presenters
{
    public class IdeaDetailsPresenter : BasePresenter<IdeaDetailsModel, IIdeaDetailsView>
    {
        int id;
        public int Id => id;
        private BookmarksDB FavoritesDB;

        public IdeaDetailsPresenter(int id) : base()
        {
            this.id = id;
        }

        protected override void UpdateView()
        {
            if (setupDone())
            {
                View().showData(Model);
            }
        }

        protected override void LoadData()
        {
            new IdeaDetails().Find(this, id.ToString());
        }

        protected override void HandleResult(object result)
        {
            // A direct cast, so a result of any other type throws InvalidCastException.
            Model = (IdeaDetailsModel) result;
        }

        protected override void HandleError(object error)
        {

        }
    }
}
