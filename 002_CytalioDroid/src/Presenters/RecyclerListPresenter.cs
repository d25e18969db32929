/*
 * Base presenter for paged recycler lists. It holds the list as Model and an isLoadingEnd flag
 * that stops further loads. Subclasses fetch in loadData, and LoadData skips that call once the
 * end is reached and a model exists. Each result replaces Model, and a null result or one with no
 * new items ends loading.
 */
using System.Collections.Generic;
using System.Linq;
using Cytalio.Droid.Views;

namespace Cytalio.Droid.Presenters
{
    public abstract class RecyclerListPresenter<T> : BasePresenter<List<T>, IRecyclerListView<T>>
    {
        public bool isLoadingEnd = false;
        protected RecyclerListPresenter(bool isLoadingEnd)
        {
            this.isLoadingEnd = isLoadingEnd;
        }
        protected override void HandleError(object error)
        {
            // Errors reach the view only once a list exists. A failed first load is not reported
            // here.
            if (Model != null)
            {
                View().showUploadingError();
            }
        }
        protected override void HandleResult(object result)
        {
            if (result == null)
            {
                isLoadingEnd = true;
                return;
            }
            var countBefore = Model?.Count ?? 0;
            // The result is copied into a new list that replaces Model. If the count is unchanged,
            // for example 20 before and 20 after, loading ends. A result that is not a List<T>
            // leaves Model unchanged, so it also ends loading.
            if (result is List<T>)
                Model = new List<T>((List<T>)result);
            if (Model?.Count == countBefore)
                isLoadingEnd = true;
        }

        public T getItem(int index)
        {
            // A missing model or an out-of-range index returns default(T), which is null for
            // reference types.
            return Model != null && index >= 0 && index < Model.Count ? Model.ElementAt(index) : default(T);
        }

        public virtual void setActionOnSwipe(Android.Support.V7.Widget.RecyclerView recyclerView)
        {

        }

        protected override void UpdateView()
        {
            if (!setupDone())
                return;
            // An empty model goes to showEmpty instead of showData.
            if (!Model.Any())
            {
                View().showEmpty();
                return;
            }
            View().showData(Model);
        }
        protected override void LoadData()
        {
            if (Model != null && isLoadingEnd)
            {
                // The loading flag is cleared because no request will be made.
                isLoading = false;
                return;
            }
            loadData();
        }

        protected abstract void loadData();
    }
}
