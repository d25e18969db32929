/*
 * Adapter for the navigation drawer list. NavItem holds each entry's title and highlight flags;
 * NavAdapter inflates or recycles rows and styles them by highlight state. HighlightItem only
 * changes flags, so the caller must notify the adapter afterwards to redraw.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using Java.Lang;

namespace Cytalio.Droid.Viewholders {
    /// <summary>
    /// Extends Java.Lang.Object so GetItem can return it through the Java adapter API.
    /// </summary>
    class NavItem : Java.Lang.Object {
        public int imageId {
            get; set;
        }
        public string title {
            get; set;
        }
        /// <summary>
        /// highlightable gates HighlightItem; highlighted drives the icon suffix, text color and
        /// background.
        /// </summary>
        public bool highlightable {
            get; set;
        }
        public bool highlighted {
            get; set;
        }
    }

    class NavAdapter : BaseAdapter {
        private List<NavItem> items;
        private Context ctx;
        private LayoutInflater inflater;
        private Drawable itemBackground;

        public NavAdapter(Context context, List<NavItem> items) {
            this.ctx = context;
            inflater = (LayoutInflater)ctx.GetSystemService(Context.LayoutInflaterService);
            this.items = items;
        }

        public override Java.Lang.Object GetItem(int position) {
            return items[position];
        }

        public override long GetItemId(int position) {
            // Ids are simply positions.
            return position;
        }

        /// <summary>
        /// The icon name depends on position and highlight state: entry 2 while highlighted loads
        /// "nav_2_hl.svg" into the row's nav_icon.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent) {
            // A recycled convertView can carry the previous row's styling, so both branches below
            // reset text color and background.
            View layout = convertView;
            if (layout == null)
                layout = inflater.Inflate(Resource.Layout.view_nav_item, parent, false);
            Tools.Utils.PutSvg(ctx, layout, "nav_" + position.ToString() + (items[position].highlighted ? "_hl" : "") + ".svg", Resource.Id.nav_icon);
            TextView text = (TextView)layout.FindViewById(Resource.Id.nav_text);
            text.Text = items[position].title;
            if (items[position].highlighted) {
                text.SetTextColor(ctx.Resources.GetColor(Resource.Color.colorPrimary));
                layout.SetBackgroundColor(ctx.Resources.GetColor(Resource.Color.primary_extra_extra_light));
            } else {
                text.SetTextColor(ctx.Resources.GetColor(Resource.Color.text_primary));
                // Clearing the background removes a highlight color left on a recycled row.
                layout.SetBackgroundDrawable(null);
            }
            return layout;
        }

        public void HighlightItem(int position) {
            // Picking a non-highlightable entry leaves the current highlight unchanged.
            if (!items[position].highlightable)
                return;
            // Clearing every flag first leaves exactly one highlighted entry after this call.
            foreach (var it in items) {
                it.highlighted = false;
            }
            items[position].highlighted = true;
        }

        public override int Count {
            get {
                return items.Count;
            }
        }
    }
}
