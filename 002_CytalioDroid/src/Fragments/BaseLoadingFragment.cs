/*
 * Template for fragments that load data. Once the activity is created, it wires the layout's
 * try-again button to startUpdate and then calls the subclass's init. Both steps are skipped when
 * the view was reused. Subclasses supply init and the loading, error and update hooks.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using Cytalio.Droid.Views;
using Fragment = Android.Support.V4.App.Fragment;
using AlertDialog = Android.Support.V7.App.AlertDialog;
using Cytalio.Droid.Tools;
using Cytalio.Droid;

namespace Cytalio.Droid.Fragments
{
    public abstract class BaseLoadingFragment : BaseFragment, IBaseLoadingView
    {
        public sealed override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);
            // A reused view already has its click handler and setup, and repeating them would
            // attach a second handler to the button.
            if (restored)
            {
                return;
            }
            Button btnTryAgain = rootView.FindViewById<Button>(Resource.Id.buttonTryAgain);
            if (btnTryAgain != null)
            {
                btnTryAgain.Click += (sender, args) => startUpdate();
            }

            init();
        }

        protected abstract void init();
        public abstract void startUpdate();
        public abstract void showLoading();
        public abstract void showError();
    }
}
