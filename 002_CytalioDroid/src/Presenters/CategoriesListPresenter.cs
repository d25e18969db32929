/*
 * Presents the category list: a list given to the constructor becomes the model at once, otherwise
 * loading fetches categories on a new thread with this presenter as the target for the result.
 */
using Android.Content;
using Android.Support.V7.Widget;
using Android.Support.V4.Widget;
using Android.Widget;
using Cytalio.Droid.Views;
using System.Collections.Generic;
using System.Threading;
using Android.Views;
using Cytalio.Droid.Viewholders;
using Cytalio.Models.Api;
using Cytalio.Models.Db;
using Org.Json;
using static Android.Support.V7.Widget.RecyclerView;

namespace Cytalio.Droid.Presenters
{
    public class CategoriesListPresenter : RecyclerListPresenter<CategoryDataModel>
    {
        public CategoriesListPresenter() : base(true)
        {
        }

        public CategoriesListPresenter(Context ctx, List<CategoryDataModel> data) : this()
        {
            SetModel(data);
        }

        protected override void loadData()
        {
            new Thread(() => new Categories().Find(this)).Start();
        }
    }
}
