/*
 * Base class for the app's support-library fragments. It keeps the attaching activity as an
 * AppCompatActivity and can hand back an already built root view. When rootView is set,
 * OnCreateView returns that view and marks the fragment as restored, so subclasses can skip setup.
 * Otherwise the framework builds the view.
 */
using Android.App;
using Android.OS;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using Cytalio.Droid.Activities;
using Cytalio.Droid.Tools;
using Cytalio.Droid.Views;
using Cytalio.Interfaces;
using Fragment = Android.Support.V4.App.Fragment;

namespace Cytalio.Droid.Fragments
{
    public class BaseFragment : Fragment, IBaseView
    {
        protected AppCompatActivity activity;
        public string Title { get; set; }
        protected View rootView;
        protected bool restored = false;
        public override void OnAttach(Activity activity)
        {
            base.OnAttach(activity);
            this.activity = (AppCompatActivity)activity;
        }

        public override View OnCreateView(Android.Views.LayoutInflater inflater, ViewGroup container,
            Bundle savedInstanceState)
        {
            // rootView is never assigned in this class, so a subclass has to store its view there
            // for this path to be taken.
            if (rootView != null)
            {
                restored = true;
                return rootView;
            }
            return base.OnCreateView(inflater, container, savedInstanceState);
        }
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }
    }
}
