/*
 * Builds the drawer's account header, picking a logged-out layout with a register button or a
 * logged-in layout with photo, name and exit button by whether CurrentUser.Token is null. Header
 * clicks are forwarded to the public exitClickHandler and registerClickHandler delegates, which
 * the owner assigns. Each fill inflates a new view and replaces the view property, so any holder
 * of the old view must swap it in itself.
 */
using System;
using Android.Content;
using Android.Views;
using Android.Widget;
using Com.Bumptech.Glide;
using Com.Bumptech.Glide.Request;

namespace Cytalio.Droid.Viewholders {
    class NavigationHeaderViewHolder {
        public View view {
            get;
            set;
        }
        Context ctx;
        LayoutInflater inflater;
        /// <summary>
        /// Must be assigned before the exit button can be clicked, since OnExitClick invokes it
        /// directly.
        /// </summary>
        public EventHandler exitClickHandler;
        /// <summary>
        /// Must be assigned before the register button can be clicked, since OnRegisterClick
        /// invokes it directly.
        /// </summary>
        public EventHandler registerClickHandler;

        public NavigationHeaderViewHolder(Context ctx) {
            this.ctx = ctx;
            inflater = (LayoutInflater)ctx.GetSystemService(Context.LayoutInflaterService);
            fillHeader();
        }

        public void update() {
            fillHeader();
            // Invalidates the newly inflated view; the caller still has to put it in place of the
            // old one.
            view.Invalidate();
        }

        void fillHeader() {
            if (Models.Api.CurrentUser.Token == null) {
                userNotLoginedHeader();
            } else {
                userLoginedHeader();
            }
        }

        void userNotLoginedHeader() {
            // Inflated with no parent, so the list it is later added to supplies the layout
            // params.
            view = inflater.Inflate(Resource.Layout.view_nav_header_unlogged, null, false);
            view.FindViewById(Resource.Id.nav_header_register).Click += new EventHandler(OnRegisterClick);
        }

        void userLoginedHeader() {
            view = inflater.Inflate(Resource.Layout.view_nav_header_logged, null, false);
            Tools.Utils.PutSvg(ctx, view, "exit.svg", Resource.Id.exit_icon);
            view.FindViewById(Resource.Id.nav_header_exit).Click += new EventHandler(OnExitClick);
            // Glide loads the photo asynchronously, showing user_demo until it arrives, and crops
            // it to a circle with CircleTransform.
            if (Models.Api.CurrentUser.Photo != null) {
                Glide.With(ctx).Load(Models.Api.CurrentUser.Photo).Apply(new RequestOptions()
                    .Placeholder(Resource.Drawable.user_demo)
                    .Transform(new Ui.CircleTransform(ctx))).Into((ImageView)view.FindViewById(Resource.Id.nav_header_photo));
            }
            // A null name leaves the layout's default text in place.
            if (Models.Api.CurrentUser.Name != null) {
                ((TextView)view.FindViewById(Resource.Id.nav_header_name)).Text = Models.Api.CurrentUser.Name;
            }
        }

        void OnExitClick(object sender, EventArgs eventArgs) {
            // A null exitClickHandler would make Invoke throw, so the owner attaches it right
            // after construction.
            exitClickHandler.Invoke(sender, eventArgs);
        }

        void OnRegisterClick(object sender, EventArgs eventArgs) {
            registerClickHandler.Invoke(sender, eventArgs);
        }
    }
}
