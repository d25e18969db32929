/*
 * Shows the list of idea categories and opens a category's idea list when one is tapped. OnCreate
 * takes the presenter from one of three sources: a fresh one on first creation, the one
 * PresenterManager restores from saved state, or a fresh one again if the restore yields nothing.
 * OnSaveInstanceState hands the presenter to PresenterManager so that the restore can find it. A
 * fresh presenter is seeded from the host activity's intent extras: a JSON category list under
 * "data", or else an error string under "error".
 */
using System;
using System.Collections.Generic;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Cytalio.Droid.Adapters;
using Cytalio.Droid.Presenters;
using Cytalio.Droid.Views;
using Cytalio.Models.Api;
using Newtonsoft.Json;
using Android.Support.V7.Widget;

using Cytalio.Droid.Ui;

namespace Cytalio.Droid.Fragments
{
    public class CategoriesListFragment : RecyclerListFragment<CategoryDataModel>
    {
        public override void OnAttach(Android.App.Activity activity)
        {
            base.OnAttach(activity);
            Title = GetString(Resource.String.categories_title);
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Must be set before the base init builds its adapter, which reads itemLayoutId.
            itemLayoutId = Resource.Layout.element_category;

            if (savedInstanceState == null)
            {
                presenter = CreateNewPresenter();
                return;
            }

            // The as cast gives null when the restored presenter has another type, and ?. gives
            // null when there is no PresenterManager instance. Both cases fall through to a fresh
            // presenter.
            var restoredPresenter = PresenterManager.getInstance()
                ?.restorePresenter(savedInstanceState)
                as CategoriesListPresenter;

            if (restoredPresenter != null)
            {
                presenter = restoredPresenter;
                return;
            }

            presenter = CreateNewPresenter();
        }

        /// <summary>
        /// Assigns presenter as well as returning it. With no extras the presenter starts empty.
        /// When "data" is present it wins over "error", and "error" is read only when "data" is
        /// absent.
        /// </summary>
        private CategoriesListPresenter CreateNewPresenter()
        {

            if (activity.Intent.Extras == null)
            {
                presenter = new CategoriesListPresenter();
                return (CategoriesListPresenter)presenter;
            }

            if (activity.Intent.Extras.GetString("data") != null)
            {
                presenter = new CategoriesListPresenter(activity, JsonConvert
                    .DeserializeObject<List<CategoryDataModel>>(activity.Intent.Extras.GetString("data")));
            }
            else
            {
                presenter = new CategoriesListPresenter();
                if (activity.Intent.Extras.GetString("error") != null)
                {
                    presenter.SetError(activity.Intent.Extras.GetString("error"));
                }
            }

            return (CategoriesListPresenter)presenter;
        }

        protected override void init()
        {

            base.init();
            // Runs after base.init has created recyclerView and the adapter. Categories use a
            // single-column list with dividers.
            recyclerView.AddItemDecoration(new DividerItemDecoration(activity));
            recyclerView.SetLayoutManager(new LinearLayoutManager(activity));
        }


        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            PresenterManager.getInstance().savePresenter(presenter, outState);
        }

        public override void OnClick(View v)
        {
            // step and itemPosition go into the crash report; step marks the last stage reached
            // before a failure.
            int step = 0;
            int itemPosition = -1;
            try
            {
                itemPosition = recyclerView.GetChildAdapterPosition(v);
                step = 1;
                // GetChildAdapterPosition returns -1 for a view that is no longer bound, so such
                // taps are ignored.
                if (itemPosition >= 0)
                {
                    var category = presenter.getItem(itemPosition);


                    step = 2;

                    step = 3;
                    var transaction = activity.SupportFragmentManager
                        .BeginTransaction();
                    step = 4;
                    var fragment = IdeasListFragment.CreateCategoryFragment(category.title, category.id);
                    step = 5;
                    // Replacing content_frame and adding the change to the back stack lets Back
                    // return to the categories list.
                    transaction
                        .Replace(Resource.Id.content_frame, fragment)
                        .AddToBackStack(null)
                        .Commit();
                }

            }
            catch (Exception e)
            {
                global::Firebase.Crash.FirebaseCrash.Report(new Exception("OnClick:" + itemPosition + "err:" + step+ " " + e.Message));
            }

        }
    }
}
