/*
 * Sign-in dialog that checks the email and password fields locally, then logs in through
 * User.Login with itself as the result callback. Validation stops at the first problem and shows
 * it on the matching field, and typing in a field clears that field's error. While the request
 * runs, the button is disabled and a progress bar is shown. Both callbacks switch back to the UI
 * thread, restore the button, and then either finish the sign-in or show the error. A completed
 * sign-in shows a message, records an analytics event, refreshes the host if it is MainActivity,
 * sends the push token to the server and closes the dialog.
 */
using System;
using System.Net.Http;
using System.Text.RegularExpressions;
using Android.Content;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V4.App;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Cytalio.Interfaces;
using Cytalio.Models.Api;
using Firebase;
using Firebase.Iid;
using Android.Net;
using System.Text;

using Cytalio.Droid.Activities;
using Cytalio.Droid.Firebase;
using Cytalio.Droid.Tools;


namespace Cytalio.Droid.Fragments
{
    class SignInFragmentDialog : DialogFragment, IApiModelDataSource
    {
        private View view;
        private Context ctx;

        private string title;
        private string initialEmail;
        private string initialPass;

        private TextView tvTitle;
        private EditText etEmail;
        private TextInputLayout tilEmail;
        private EditText etPass;
        private TextInputLayout tilPass;
        private TextView tvResetPassword;

        private Button btnSignIn;
        /// <summary>
        /// One User object serves every login attempt made from this dialog.
        /// </summary>
        private User user = new User();

        private ProgressBar pb;
        private Regex regexEmail;

        /// <summary>
        /// The optional title, email and password prefill the fields in OnCreateView; a null value
        /// leaves that field as the layout defines it.
        /// </summary>
        public static SignInFragmentDialog CreateDialog(string title, string email = null, string password = null)
        {
            var fragment = new SignInFragmentDialog();
            fragment.title = title;
            fragment.initialEmail = email;
            fragment.initialPass = password;
            return fragment;
        }

        public override void OnAttach(Context context)
        {
            ctx = context;
            // The email pattern comes from a string resource and is compiled once per attach.
            regexEmail = new Regex(ctx.GetString(Resource.String.regex_email));
            base.OnAttach(context);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {

            // Must run before the dialog's content is added. It removes the dialog's own title
            // bar; the layout's tvTitle shows the title instead.
            Dialog.Window.RequestFeature(WindowFeatures.NoTitle);
            view = inflater.Inflate(Resource.Layout.signin_container, container, false);
            tvTitle = (TextView)view.FindViewById(Resource.Id.tvTitle);
            btnSignIn = (Button)view.FindViewById(Resource.Id.btnSignIn);
            TextView tvSignUp = (TextView) view.FindViewById(Resource.Id.tvSignUp);
            etEmail = (EditText)view.FindViewById(Resource.Id.etEmail);
            tilEmail = (TextInputLayout)view.FindViewById(Resource.Id.tilEmail);
            etPass = (EditText)view.FindViewById(Resource.Id.etPass);
            tilPass = (TextInputLayout)view.FindViewById(Resource.Id.tilPass);
            tvResetPassword = (TextView)view.FindViewById(Resource.Id.tvResetPassword);
            pb = (ProgressBar)view.FindViewById(Resource.Id.pb);
            etEmail.ClearFocus();

            // put resized svg pic
            Utils.PutSvg(ctx, view, "shield.svg", Resource.Id.ivIcon);
                                  
            if (title != null)
                tvTitle.Text = title;

            if (initialEmail != null)
                etEmail.Text = initialEmail;

            if (initialPass != null)
                etPass.Text = initialPass;

           
                btnSignIn.Click += SignInClick;
            tvSignUp.Click += SignUpClick;
            tvResetPassword.Click += ResetPasswordClick;
            view.FindViewById(Resource.Id.tvAgreement).Click += AgreementClick;

            etEmail.TextChanged += delegate (object o, Android.Text.TextChangedEventArgs e)
            {
                tilEmail.Error = null;
            };

            etPass.TextChanged += delegate (object o, Android.Text.TextChangedEventArgs e)
            {
                tilPass.Error = null;
            };

            return view;
        }

        void ResetPasswordClick(object sender, EventArgs ea)
        {
            var intentUrl = new Intent(Intent.ActionView, Android.Net.Uri.Parse(ctx.GetString(Resource.String.cytalio_reset_password_url)));
            ctx.StartActivity(intentUrl);
        }

        void AgreementClick(object sender, EventArgs ea)
        {
            var intentUrl = new Intent(Intent.ActionView, Android.Net.Uri.Parse(ctx.GetString(Resource.String.cytalio_agreement)));
            ctx.StartActivity(intentUrl);
        }


        void SignInClick(object sender, EventArgs ea)
        {
          

            var email = etEmail.Text;
            // The checks run in order: empty email, malformed email, empty password. Only the
            // first failure is shown.
            if (email.Equals(""))
            {
                tilEmail.Error = ctx.GetString(Resource.String.sign_in_empty_email);
                return;
            }
            else if (!regexEmail.IsMatch(email))
            {
                tilEmail.Error = ctx.GetString(Resource.String.sign_up_wrong_email);
                return;
            }
            if (etPass.Text.Equals(""))
            {
                tilPass.Error = ctx.GetString(Resource.String.sign_in_empty_password);
                return;
            }

            // Hides the keyboard and switches to the loading state before sending the request.
            InputMethodManager imm = (InputMethodManager)ctx.GetSystemService(Context.InputMethodService);
            imm.HideSoftInputFromWindow(view.WindowToken, 0);
            ShowLoad();

        


            // Login reports back through ApiModelSuccessResult or ApiModelSuccessFailed on this
            // object.
            user.Login(this, etEmail.Text, etPass.Text);
        }

        private void ShowLoad()
        {
            btnSignIn.Enabled = false;
            // Cleared so the button shows no label while the progress bar is visible.
            btnSignIn.Text = "";
            pb.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// The null checks let this run even when the views were never created.
        /// </summary>
        private void HideLoad()
        {
            if (btnSignIn != null)
            {
                btnSignIn.Enabled = true;
                btnSignIn.Text = ctx?.GetString(Resource.String.sign_in);
            }
            if (pb != null)
            {
                pb.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// Closes this dialog and opens sign-up, carrying over the email typed so far.
        /// </summary>
        public void SignUpClick(object sender, EventArgs ea)
        {
            Dismiss();
            SignUpFragmentDialog.CreateDialog(null, etEmail.Text).Show(Activity.SupportFragmentManager, "dialog");
        }

        public object GetView()
        {
            return null;
        }

        public void ApiModelSuccessResult(object result, object modelSender, object lastResult)
        {
            // API callbacks can come on a background thread, and views may only be touched on the
            // UI thread. Null-conditional because the dialog may already be detached.
            Activity?.RunOnUiThread(() =>
            {
                HideLoad();
                // A non-null CurrentUser.Token marks a successful login. A response without one is
                // reported as failed credentials on the password field.
                if (CurrentUser.Token != null)
                {
                    if (ctx is FragmentActivity)
                        Utils.showMessage(((FragmentActivity)ctx).FindViewById(Android.Resource.Id.Content),
                            ctx.GetString(Resource.String.log_in_succes));
                    Utils.sendEventToAnalytics(EventType.User, "sign_in_success", "user", "login");
                    if (Activity is MainActivity)
                        ((MainActivity)Activity).update();
                    // Sends the push token now that a user is signed in, by the same path a token
                    // refresh uses.
                    FCM.SendTokenToServer(ctx, FirebaseInstanceId.Instance.Token);
                    Dismiss();
                }
                else
                {
                    
                    tilPass.Error = ctx.GetString(Resource.String.sign_in_failed);
                }

                
            });
        }

        public void ApiModelSuccessFailed(object error, object modelSender, object lastResult)
        {
            Activity?.RunOnUiThread(() =>
            {
                // The button is restored before the message, so the user can try again at once.
                HideLoad();
                Utils.showMessage(view,
                    ctx?.GetString(Resource.String.sign_in_error_main)
                    );
            });
        }
    }
}
