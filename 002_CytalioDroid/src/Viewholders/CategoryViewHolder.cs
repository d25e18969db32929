/*
 * RecyclerView holder for a category row that fills an SVG icon, a title and an optional item
 * count from a CategoryDataModel.
 */
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Cytalio.Models.Api;

namespace Cytalio.Droid.Viewholders {
    class CategoryViewHolder : RecyclerView.ViewHolder, IFillable<CategoryDataModel> {
        View view;
        Android.Content.Context ctx;
        /// <summary>
        /// The context is kept for the SVG asset lookup in fill.
        /// </summary>
        public CategoryViewHolder(View itemView, Android.Content.Context ctx) : base(itemView) {
            this.view = itemView;
            this.ctx = ctx;
        }

        public void fill(CategoryDataModel model) {
            // The category icon is looked up by the model id, so category 7 loads "cat_7.svg" into
            // the row's cat_icon.
            Tools.Utils.PutSvg(ctx, view, "cat_" + model.id.ToString() + ".svg", Resource.Id.cat_icon);
            ((TextView)view.FindViewById(Resource.Id.cat_title)).Text = model.title;
            // A null ideas value hides the count with Gone, so it takes no space; any non-null
            // string, even an empty one, shows it.
            if (model.ideas != null) {
                view.FindViewById<TextView>(Resource.Id.itemcount).Visibility = ViewStates.Visible;
                view.FindViewById<TextView>(Resource.Id.itemcount).Text = model.ideas;
            } else {
                // Resetting to Gone matters because a recycled row may still show the previous
                // model's count.
                view.FindViewById<TextView>(Resource.Id.itemcount).Visibility = ViewStates.Gone;
            }
        }
    }
}
