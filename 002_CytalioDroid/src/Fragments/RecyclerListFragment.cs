/*
 * Base for screens that show a presenter-driven list inside a ViewAnimator, which switches between
 * list, loading, empty and error panes. The presenter binds to this view on resume if it is not
 * already bound, and unbinds on destroy. It calls showLoading, showEmpty, showError and showData,
 * which move onto the UI thread. init wires pull-to-refresh to presenter.Refresh, and a scroll
 * listener requests the next page when the last item becomes fully visible. Subclasses set
 * itemLayoutId and, optionally, emptyLayoutId before init runs, supply the presenter and handle
 * item taps in OnClick.
 */
using System.Collections.Generic;
using Android.OS;
using Android.Widget;
using Cytalio.Droid.Adapters;
using Cytalio.Droid.Presenters;
using Cytalio.Droid.Tools;
using Cytalio.Droid.Views;

using Android.Support.V4.Widget;


using AlertDialog = Android.Support.V7.App.AlertDialog;
using DefaultItemAnimator = Android.Support.V7.Widget.DefaultItemAnimator;
using LinearLayoutManager = Android.Support.V7.Widget.LinearLayoutManager;
using RecyclerView = Android.Support.V7.Widget.RecyclerView;
using Android.Support.V7.Widget;
using Android.Views;
using Cytalio.Droid.Viewholders;

namespace Cytalio.Droid.Fragments
{
    public abstract class RecyclerListFragment<T> : BaseLoadingFragment, 
        IRecyclerListView<T>,  View.IOnClickListener
    {

        // STATES
        private const int POSITION_LIST = 0;
        /// <summary>
        /// Child indexes of the ViewAnimator; DisplayedChild selects by index, so these must match
        /// the order of its children in the layout.
        /// </summary>
        private const int POSITION_LOADING = 1;
        private const int POSITION_EMPTY = 2;
        private const int POSITION_ERROR = 3;

        protected ViewAnimator animator;
        protected SwipeRefreshLayout swipeContainer;
        protected RecyclerView recyclerView;
        protected RecyclerListAdapter<T> adapter;
        
        protected RecyclerView.ItemDecoration ItemDecoration;

        protected RecyclerListPresenter<T> presenter;

        protected int emptyLayoutId;
        protected int itemLayoutId;
        protected int lastItemPosition;

        public override void OnResume()
        {
            base.OnResume();
            // Binding only when unbound avoids rebinding on every resume. A presenter kept across
            // a restart was unbound in OnDestroy, so it binds to the new fragment here.
            if (presenter != null && presenter.View() == null)
            {
                presenter.BindView(this);
            }
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            if (presenter != null)
            {
                presenter.UnbindView();
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container,
            Bundle savedInstanceState)
        {
            // A view from the base class takes precedence; the full-screen list layout is inflated
            // only when the base returns null.
            rootView = base.OnCreateView(inflater, container, savedInstanceState);
            if (rootView == null)
                rootView = inflater.Inflate(Resource.Layout.layout_full_screen_list,
                    container, false);
            return rootView;
        }


        protected override void init()
        {
            // main container
        
            animator = (ViewAnimator)rootView.FindViewById(Resource.Id.animator);
            animator.DisplayedChild = POSITION_LIST;

            swipeContainer = (SwipeRefreshLayout)animator.FindViewById(Resource.Id.list_container);
            // The handler reads the presenter field when the refresh fires, so it uses whatever
            // presenter is current then.
            swipeContainer.Refresh += delegate(object o, System.EventArgs a)
            {
                presenter.Refresh();
            };

            recyclerView = (RecyclerView) animator.FindViewById(Resource.Id.rv);
            recyclerView.SetItemAnimator(new DefaultItemAnimator());
            recyclerView.HasFixedSize = true;
            adapter = new RecyclerListAdapter<T>(activity, itemLayoutId, this);
            recyclerView.SetAdapter(adapter);
            // The listener keeps the presenter present at init time and does not follow a later
            // change of the presenter field.
            recyclerView.SetOnScrollListener(new RecyclerOnScrollListener(presenter));
            adapter.SetLoadingMoreEnabled(true);
            // 0 means no custom empty view. Otherwise the stub is replaced by the given layout,
            // and a view holder matched to that layout is created for it.
            if (emptyLayoutId != 0)
            {
                ViewStub stub = (ViewStub)rootView.FindViewById(Resource.Id.view_stub);

                stub.LayoutResource = emptyLayoutId;
                View inflated = stub.Inflate();

                var holder = ViewHolderFactory.createViewHolder(emptyLayoutId, inflated, activity, null);
            }
                
        }

        public override void startUpdate()
        {
          presenter.StartLoadData();
        }

        public override void showLoading()
        {
                activity?.RunOnUiThread(() =>
                {
                    // Stops the pull-to-refresh spinner, since the full-screen loading pane takes
                    // over.
                    swipeContainer.Refreshing = false;
                    animator.DisplayedChild = POSITION_LOADING;
                });

        }

        public virtual void showEmpty()
        {
                activity?.RunOnUiThread(() =>
                {
                    animator.DisplayedChild = POSITION_EMPTY;
                });
        }

        public override void showError()
        {
            activity?.RunOnUiThread(() =>
            {
                animator.DisplayedChild = POSITION_ERROR;
            });
        }

        public void showUploadingError()
        {
            activity?.RunOnUiThread(() =>
            {
                // Waits snackbar_time milliseconds, then turns off the load-more footer and shows
                // the error message.
                new Android.OS.Handler().PostDelayed
                    (() =>
                    {
                        // The screen may have been left during the delay.
                        if (!IsAdded)
                            return;
                        ((RecyclerListAdapter<T>)recyclerView.GetAdapter()).SetLoadingMoreEnabled(false);
                     Utils.showMessage(rootView, GetString(Resource.String.sign_in_error_main));
                    }, activity.Resources.GetInteger(Resource.Integer.snackbar_time));
               
                
            });
        }

        public virtual void showData(List<T> items)
        {
            activity?.RunOnUiThread(() =>
            {
                adapter.UpdateData(items);

                // Each update also gives the adapter the presenter's end-of-data flag.
                adapter.IsLoadingEnd= presenter.isLoadingEnd;

                recyclerView.StopScroll();
                // Switches to the list pane only if another pane is showing.
                if(animator.DisplayedChild != POSITION_LIST) animator.DisplayedChild = POSITION_LIST;
            });
        }

        public abstract void OnClick(View v);

        public class RecyclerOnScrollListener : RecyclerView.OnScrollListener
        {
            RecyclerListPresenter<T> presenter;
            bool scrollBlock;

            public RecyclerOnScrollListener(RecyclerListPresenter<T> presenter)
            {
                this.presenter = presenter;

            }
            public override void OnScrolled(RecyclerView recyclerView, int dx, int dy)
            {
                base.OnScrolled(recyclerView, dx, dy);

                // Only downward scrolls (dy > 0) can trigger a page load.
                if (dy <= 0) return;
                if (scrollBlock) return;

                // The cast also works for GridLayoutManager, which derives from
                // LinearLayoutManager.
                var layoutManager = (LinearLayoutManager)recyclerView.GetLayoutManager();
                // With 20 items, position 19 becoming fully visible triggers StartLoadData, but
                // only while the presenter is neither loading nor at the end of the data.
                if (!presenter.isLoadingEnd && !presenter.isLoading
                    && layoutManager.FindLastCompletelyVisibleItemPosition() == layoutManager.ItemCount - 1)
                {
                    presenter.StartLoadData();
                }
            }
        }

        public RecyclerView getRecyclerView()
        {
            return recyclerView;
        }

        public void showMessage(string text)
        {
            Utils.showMessage(activity, text);
        }
    }
}
