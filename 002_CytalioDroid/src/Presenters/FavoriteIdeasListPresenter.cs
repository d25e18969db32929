/*
 * Presents the user's bookmarked ideas and lets a row be removed by swiping left. Each load
 * fetches bookmarks and re-attaches an ItemTouchHelper whose Callback removes the swiped row from
 * the adapter at once. The Callback then shows a Snackbar and, through a Handler, deletes the
 * bookmark on the server three seconds later unless the Snackbar action is tapped first. Pending
 * deletions are tracked per item in a list and in a dictionary of queued actions, so the action
 * can cancel the delete and put the row back at its old index.
 */
using System.Collections.Generic;
using Android.Support.Design.Widget;
using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;
using Android.Widget;
using Cytalio.Droid.Viewholders;
using Cytalio.Models.Api;
using Resource = Cytalio.Droid.Resource;
using Handler = Android.OS.Handler;

namespace Cytalio.Droid.Presenters
{
    public class FavoriteIdeasListPresenter : RecyclerListPresenter<IdeaDataModel>
    {
        private Ideas Idea = new Ideas();
        private Bookmarks bookmarks = new Bookmarks();
        private ItemTouchHelper touchHelper;

        public FavoriteIdeasListPresenter() : base(true)
        {
        }

        protected override void loadData()
        {
            bookmarks.Get(this);
            // The swipe helper is attached again on every load; the one before is detached.
            setSwipeToDelete();
        }


        /// <summary>
        /// Runs the server-side delete; the swipe Callback calls it when the delay expires.
        /// </summary>
        public void removeFavoriteById(int id)
        {
            bookmarks.Delete(this, id);
        }

        public override void Refresh()
        {
            Idea = new Ideas();
            base.Refresh();
        }

        public void setSwipeToDelete()
        {
            touchHelper?.AttachToRecyclerView(null);
            // Drag directions are 0 and the only swipe direction is Left; a view with a
            // RecyclerView must be bound when this runs.
            touchHelper = new ItemTouchHelper(new Callback(0, ItemTouchHelper.Left, this.View().getRecyclerView(), this));
            touchHelper.AttachToRecyclerView(View().getRecyclerView());
        }

        private class MySnackbarCallback : Snackbar.Callback
        {
            public override void OnDismissed(Snackbar transientBottomBar, int @event)
            {
                base.OnDismissed(transientBottomBar, @event);
            }
        }
        private class Callback : ItemTouchHelper.SimpleCallback
        {
            /// <summary>
            /// Delay in milliseconds before a swiped bookmark is deleted on the server.
            /// </summary>
            private static int PENDING_REMOVAL_TIMEOUT = 3000; // 3sec
            private RecyclerView recyclerView;
            private FavoriteIdeasListPresenter presenter;
            /// <summary>
            /// Items swiped but not yet deleted; the Contains check below stops a second swipe of
            /// the same item from queueing a second delete.
            /// </summary>
            private List<IdeaDataModel> mListPendingRemoval;
            private Handler mHandler;

            /// <summary>
            /// Maps each pending item to its queued delete so the Snackbar action can remove that
            /// exact action from the Handler.
            /// </summary>
            private Dictionary<IdeaDataModel, System.Action> mPendingRunnables;

            public Callback(int dragDirs, int swipeDirs, RecyclerView recyclerView, FavoriteIdeasListPresenter presenter) : base(dragDirs, swipeDirs)
            {
                this.recyclerView = recyclerView;
                this.presenter = presenter;
                mPendingRunnables = new Dictionary<IdeaDataModel, System.Action>();
                mListPendingRemoval = new List<IdeaDataModel>();
                // A Handler made without arguments is bound to the constructing thread's looper,
                // so queued deletes run on that thread.
                mHandler = new Handler();
            }

            public override bool OnMove(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, RecyclerView.ViewHolder target)
            {
                return true;
            }

            public override void OnSwiped(RecyclerView.ViewHolder viewHolder, int direction)
            {
                // The item and position are read before ItemRemoved, so both refer to the row as
                // it was when swiped.
                var deletedItem = presenter.getItem(viewHolder.AdapterPosition);
                var deletedIndex = viewHolder.AdapterPosition;

                (recyclerView.GetAdapter() as Adapters.RecyclerListAdapter<IdeaDataModel>).ItemRemoved(viewHolder);

                // Queues the delayed delete; tapping the Snackbar action before the delay ends
                // cancels it.
                PendingRemoval(viewHolder, deletedItem, deletedIndex);

                var snack = Snackbar.Make(recyclerView, recyclerView.Context.GetString(Resource.String.undo_remove_idea_from_bookmarks_message),
                    Snackbar.LengthLong);

                // The action pulls the queued delete out of the Handler and the pending list, then
                // reinserts the item at its captured index, e.g. a row swiped from position 2
                // returns to position 2.
                snack.SetAction(recyclerView.Context.GetString(Resource.String.close), (v)=> {
                    //if the action is selected, stop the pening removal and don't delete te item from the adapter
                    var runnable = mPendingRunnables.GetValueOrDefault(deletedItem);
                    mPendingRunnables.Remove(deletedItem);
                    if (runnable != null)
                    {
                        mHandler.RemoveCallbacks(runnable);
                    }

                    mListPendingRemoval.Remove(deletedItem);

                    (recyclerView.GetAdapter() as Adapters.RecyclerListAdapter<IdeaDataModel>).RestoreItem(deletedItem, deletedIndex);
                });

                snack.Show();
            }

            public void PendingRemoval(RecyclerView.ViewHolder viewHolder, IdeaDataModel item, int pos)
            {
                // A repeated swipe of an item already pending is ignored, so Dictionary.Add below
                // never meets a duplicate key, which would throw.
                if (!mListPendingRemoval.Contains(item))
                {
                    mListPendingRemoval.Add(item);

                    System.Action pendingRemovalRunnable = () =>
                    {
                        if (mListPendingRemoval.Contains(item))
                        {
                            mListPendingRemoval.Remove(item);
                        }
// remove from server database
                        this.presenter.removeFavoriteById(item.id);
                    };
                    // For example, a row swiped at time t is deleted at t + 3000 ms unless
                    // RemoveCallbacks removes the action first.
                    mHandler.PostDelayed(pendingRemovalRunnable, PENDING_REMOVAL_TIMEOUT);

                    mPendingRunnables.Add(item, pendingRemovalRunnable);
                }
            }

            public override void OnChildDraw(Android.Graphics.Canvas c, RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, float dX, float dY, int actionState,
                bool isCurrentlyActive)
            {
                // Only the row's ideaView moves with the swipe; the cast expects every row holder
                // to be an IdeaViewHolder.
                var foregroundView = (viewHolder as Viewholders.IdeaViewHolder).ideaView;
                Callback.DefaultUIUtil.OnDraw(c, recyclerView, foregroundView, dX, dY,
                    actionState, isCurrentlyActive);
            }


            public override bool IsItemViewSwipeEnabled
            {
                get
                {
                    return true;
                }
            }

            public override bool IsLongPressDragEnabled
            {
                get
                {
                    return false;
                }
            }

            /// <summary>
            /// The holder is null when the selection ends, so the foreground lookup runs only for a
            /// real holder.
            /// </summary>
            public override void OnSelectedChanged(RecyclerView.ViewHolder viewHolder, int actionState)
            {
                base.OnSelectedChanged(viewHolder, actionState);

                if (viewHolder != null)
                {
                    var foregroundView = (viewHolder as Viewholders.IdeaViewHolder).ideaView;
                    Callback.DefaultUIUtil.OnSelected(foregroundView);
                }
            }

            /// <summary>
            /// Resets the offset applied to ideaView once the swipe ends or is cancelled, so a
            /// reused or restored row draws in place.
            /// </summary>
            public override void ClearView(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder)
            {
                base.ClearView(recyclerView, viewHolder);
                var foregroundView = (viewHolder as Viewholders.IdeaViewHolder).ideaView;
                Callback.DefaultUIUtil.ClearView(foregroundView);
            }

            public override void OnChildDrawOver(Android.Graphics.Canvas c, RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, float dX, float dY, int actionState,
                bool isCurrentlyActive)
            {
                base.OnChildDrawOver(c, recyclerView, viewHolder, dX, dY, actionState, isCurrentlyActive);
                var foregroundView = (viewHolder as Viewholders.IdeaViewHolder).ideaView;
                Callback.DefaultUIUtil.OnDrawOver(c, recyclerView, foregroundView, dX, dY,
                    actionState, isCurrentlyActive);
            }
        }
    }
}
