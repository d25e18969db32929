/*
 * Maps an item layout resource id to the matching view holder and returns it as object, for the
 * caller to cast. The private constructor leaves only the static method in use.
 */
using Android.Content;
using Android.Support.V7.Widget;
using Android.Views;

namespace Cytalio.Droid.Viewholders {
    class ViewHolderFactory {
        private ViewHolderFactory() {
        }

        public static object createViewHolder(int layoutId, View view, Context ctx, IOnEventListener listener = null) {
            switch (layoutId) {
                case Resource.Layout.element_category:
                    return new CategoryViewHolder(view, ctx);
                case Resource.Layout.element_idea:
                    return new IdeaViewHolder(view, ctx);
                case Resource.Layout.element_empty_favorites:
                    return new FavEmptyViewHolder(view, ctx);
                // Comment rows and the idea list header share one holder type, both given the
                // listener.
                case Resource.Layout.CommentItem:
                case Resource.Layout.list_header_idea:
                    return new IdeaCommentsViewHolder(view, ctx, listener);
                case Resource.Layout.item_comment_preprev_loader:
                    return new IdeaCommentsDownloadViewHolder(view, ctx, listener);
                case Resource.Layout.comment_header:
                    // Gets null in place of the listener, unlike the comment holders.
                    return new IdeaDetailsViewHolder(view, ctx, null);
                case Resource.Layout.item_banner:
                    return new AdsViewHolder(view, ctx);
                // Any unmatched layout id yields a CategoryViewHolder, so each new layout needs
                // its own case above.
                default: return new CategoryViewHolder(view, ctx);
            }
        }
    }
}
