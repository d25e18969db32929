/*
 * Holds a model and a bound view and drives loading between them. BindView shows a stored error,
 * renders the model, or starts a load. StartLoadData skips a load while one is running, then calls
 * the subclass's LoadData. The API model answers through ApiModelSuccessResult or
 * ApiModelSuccessFailed, which clear isLoading and pass on to HandleResult or HandleError. The
 * view is rendered only when setupDone finds both view and model set, so a model that arrives
 * before the view binds is shown on bind.
 */
using Android.OS;
using System;
using Cytalio.Interfaces;
using Cytalio.Droid.Views;
using Android.Support.V4.Content;
using Android.Content;
using Android.Widget;
using Android.Runtime;
using Newtonsoft.Json;
using Cytalio.Droid.Adapters;
using Cytalio.Droid.Viewholders;
using Cytalio.Models.Api;

namespace Cytalio.Droid.Presenters
{
    public abstract class BasePresenter<M, V> : IApiModelDataSource where M : class where V : IBaseLoadingView
    {
        protected M Model;
        protected V view;

        protected string Error;

        /// <summary>
        /// Set by StartLoadData and cleared only in the two API callbacks; until one of them runs,
        /// further StartLoadData calls return at once.
        /// </summary>
        public bool isLoading = false;


        protected abstract void UpdateView();

        //Load data into Model
        protected abstract void LoadData();

        //On result of "Load data"
        protected abstract void HandleResult(object result);

        protected abstract void HandleError(object error);


        public void SetModel(M Model)
        {
            this.Model = Model;
            if (setupDone()) UpdateView();
        }

        public void SetError(string error)
        {
            this.Error = error;
        }

        public V View()
        {
            return view;
        }

        public void BindView(V View)
        {
            view = View;
            // A stored error takes priority over cached data; it stays until StartLoadData clears
            // it.
            if (Error != null)
            {
                view.showError();
            }else if (setupDone())
            {
                UpdateView();
            }
            else
            {
                StartLoadData();
            }
        }

        public void UnbindView()
        {
            view = default(V);
        }

        protected bool setupDone()
        {
            return view != null && Model != null;
        }

        public virtual void StartLoadData()
        {
            if (isLoading)
            {
                return;
            }

            isLoading = true;
            Error = null;

            if (Model == null)
            {
                // Loading is shown only when there is nothing to display yet; a view must be bound
                // here, since View() is used without a null check.
                View().showLoading();
            }

            LoadData();
        }

        public virtual void Refresh()
        {
            // Clearing the model makes StartLoadData show the loading state and keeps setupDone
            // false until a new result is handled.
            this.Model = default(M);
            StartLoadData();
        }

        public object GetView()
        {
            throw new NotImplementedException();
        }

        public void ApiModelSuccessResult(Object result, Object modelSender, Object lastResult)
        {
            isLoading = false;
            if (result is Models.Api.Comments.CommentsUpdate t)
            {
                HandleResult(t);
            }
            else
            {
                HandleResult(result);
            }
            // Runs after HandleResult so the view sees the model the subclass just stored; the
            // shown subclasses' UpdateView checks setupDone itself.
            UpdateView();
        }

        public virtual void ApiModelSuccessFailed(Object error, Object modelSender, Object lastResult)
        {
            isLoading = false;
            this.SetError(error != null ? error.ToString() : null);
 
            // The error is stored before this check, so a view bound later still gets showError
            // through BindView.
            if (View() == null) return;

            if (Model == null) View().showError();

            HandleError(error);

        }
    }
}
