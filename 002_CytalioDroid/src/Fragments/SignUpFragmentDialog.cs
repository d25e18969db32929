/*
 * Sign-up dialog that checks an email address, registers it through User.Register and reacts to
 * the API callback. Callers build it with CreateDialog, passing a title and an optional prefilled
 * email. A valid submit hides the keyboard, replaces the button with a progress bar and starts
 * registration, with this dialog as the result receiver. On success with a token, it shows a
 * message, logs analytics, refreshes MainActivity and uploads the push token. Without a token it
 * switches to the sign-in dialog with a not-confirmed title. On failure it restores the button and
 * shows an error.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Text;
using Android.Text.Method;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Cytalio.Droid.Tools;
using Cytalio.Interfaces;
using Cytalio.Models.Api;
using Firebase.Iid;
using V4App = Android.Support.V4.App;
using System.Text.RegularExpressions;

namespace Cytalio.Droid.Fragments
{
    class SignUpFragmentDialog : V4App.DialogFragment, IApiModelDataSource
    {
        User user = new User();
        private string title;
        private string initialEmail;
        private View view;
        private Context ctx;
        private TextView tvTitle;
        private EditText etEmail;
        private TextInputLayout tilEmail;
        private TextView tvSignIn;
        private Button btnSignUp;
        private ProgressBar pb;
        private Regex regexEmail;
        public static SignUpFragmentDialog CreateDialog(string title, string email = null)
        {
            // Title and email are kept only in fields of this instance, not in Arguments.
            return new SignUpFragmentDialog { title = title, initialEmail = email };
        }
        public override void OnAttach(Context context)
        {
            ctx = context;
            // The email pattern comes from a string resource and is compiled on each attach for
            // use in SignUpClick.
            regexEmail = new Regex(ctx.GetString(Resource.String.format_email));
            base.OnAttach(context);
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container,
            Bundle savedInstanceState)
        {
            // Removes the dialog's title bar. This has to happen before the dialog's content is
            // set.
            Dialog.Window.RequestFeature(WindowFeatures.NoTitle);
            view = inflater.Inflate(Resource.Layout.SignUp, container, false);

            tvTitle = view.FindViewById<TextView>(Resource.Id.tvSignUpTitle);
            btnSignUp = view.FindViewById<Button>(Resource.Id.btnSignIn);
            etEmail = view.FindViewById<EditText>(Resource.Id.etSignUpEmail);
            tilEmail = view.FindViewById<TextInputLayout>(Resource.Id.tilSignUpEmail);
            tvSignIn = view.FindViewById<TextView>(Resource.Id.tvSignIn);
            pb = view.FindViewById<ProgressBar>(Resource.Id.pbSignUp);
            Utils.PutSvg(ctx, view, "shield.svg", Resource.Id.ivImage);
            if (title != null)
            {
                tvTitle.Text = title;
            }
            if (initialEmail != null)
            {
                etEmail.Text = initialEmail;
            }
            btnSignUp.Click += SignUpClick;
            tvSignIn.Click += SignInClick;
            view.FindViewById(Resource.Id.tvPolicy).Click += AgreementClick;
            // Typing clears any error shown under the field.
            etEmail.TextChanged += (o, e) => tilEmail.Error = null;
            return view;
        }

        private void SignUpClick(object sender, EventArgs ea)
        {
            tilEmail.Error = null;
            string email = etEmail.Text;
            // Checks run in order, empty first and then the pattern. The first failure shows its
            // error and stops the submit.
            if (email.Equals(""))
            {
                tilEmail.Error = ctx.GetString(Resource.String.error_email_is_empty);
                return;
            }

            if (!(regexEmail.IsMatch(email)))
            {
                tilEmail.Error = ctx.GetString(Resource.String.error_email_is_invalid);
                return;
            }

            ((InputMethodManager)ctx.GetSystemService(Context.InputMethodService)).HideSoftInputFromWindow(view.WindowToken, 0);
            ShowLoad();
            // This dialog is passed as the data source, so the result comes back to
            // ApiModelSuccessResult or ApiModelSuccessFailed.
            user.Register(this, etEmail.Text);
        }
        private void SignInClick(object sender, EventArgs ea)
        {
            // Closes this dialog before opening the sign-in dialog under the same tag.
            Dismiss();
            new SignInFragmentDialog().Show(Activity.SupportFragmentManager, "dialog");
        }
        private void AgreementClick(object sender, EventArgs ea)
        {
            Intent intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(ctx.GetString(Resource.String.site_url)));
            ctx.StartActivity(intent);
        }

        private void ShowLoad()
        {
            btnSignUp.Enabled = false;
            btnSignUp.Text = "";
            pb.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// The null checks let this run even if the views were never created.
        /// </summary>
        void HideLoad()
        {
            if (btnSignUp != null)
            {
                btnSignUp.Enabled = true;
                btnSignUp.Text = ctx.GetString(Resource.String.sign_in);
            }
            if (pb != null)
            {
                pb.Visibility = ViewStates.Gone;
            }
        }

        public object GetView()
        {
            return null;
        }

        public void ApiModelSuccessResult(object result, object modelSender, object lastResult)
        {
            // Callbacks may arrive off the UI thread. Activity?. skips all UI work once the dialog
            // is no longer attached.
            Activity?.RunOnUiThread(() =>
            {
                HideLoad();
                // A token after registration means the user is signed in. Without one, the user is
                // sent to sign in with the email they entered.
                if (CurrentUser.Token != null)
                {
                    if (ctx is V4App.FragmentActivity)
                    {
                        Utils.showMessage(((V4App.FragmentActivity)ctx).FindViewById(Android.Resource.Id.Content), ctx.GetString(Resource.String.if_reg));
                    }

                    Utils.sendEventToAnalytics(EventType.User, "sign_up_success", "user", "sign_up");

                    if (Activity is Activities.MainActivity)
                    {
                        ((Activities.MainActivity)Activity).update();
                    }

                    // Sends the current push token to the server now that the user is signed in.
                    Firebase.FCM.SendTokenToServer(ctx, FirebaseInstanceId.Instance.Token);
                    Dismiss();
                }
                else
                {
                    SignInFragmentDialog signInFragment = SignInFragmentDialog.CreateDialog(ctx.GetString(Resource.String.not_confirm), etEmail.Text, null);
                    Dismiss();
                    signInFragment.Show(Activity.SupportFragmentManager, "dialog");
                }
            });
        }

        public void ApiModelSuccessFailed(object error, object modelSender, object lastResult)
        {
            Activity?.RunOnUiThread(() =>
            {
                HideLoad();
                // ctx?. passes a null message if the context is gone.
                Utils.showMessage(view, ctx?.GetString(Resource.String.text_error_reg));
            });
        }
    }
}
