// Stand-in for the support library's AppCompat (Android.Support.V7.App: AppCompatActivity, ActionBar, ActionBarDrawerToggle,
// AlertDialog), ContextCompat/FileProvider (V4.Content), AppCompatResources (V7.Content.Res) and the annotations.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using Android.Support.V4.Widget;
using Toolbar = Android.Support.V7.Widget.Toolbar;

namespace Android.Support.V7.App
{
    public class AppCompatActivity : Android.Support.V4.App.FragmentActivity
    {
        ActionBar actionBar;

        // Without a toolbar set, the theme's own action bar.
        public ActionBar SupportActionBar => actionBar ?? (actionBar = new ActionBar(this, null));

        /// <summary>
        /// In AppCompat this throws when the theme already supplies a window action bar; here any
        /// toolbar simply replaces the current bar.
        /// </summary>
        public void SetSupportActionBar(Toolbar toolbar) => actionBar = new ActionBar(this, toolbar);
    }

    // Keeps the title and the home flags; a toolbar set as action bar shows the title, the theme's bar
    // shows it as the window's title.
    public class ActionBar : Java.Lang.Object
    {
        string title;
        readonly Activity activity;

        internal ActionBar(Activity activity, Toolbar toolbar)
        {
            this.activity = activity;
            Toolbar = toolbar;
            Title = toolbar?.Title ?? activity.Title;
        }

        public Toolbar Toolbar { get; }
        public bool DisplayHomeAsUpEnabled { get; private set; }
        public bool DisplayShowHomeEnabled { get; private set; }

        public string Title
        {
            get => title;
            set { title = value; if (Toolbar != null) Toolbar.Title = value; else activity.Title = value; }
        }

        /// <summary>
        /// Only stored here, whereas in AppCompat these flags change what the bar shows.
        /// </summary>
        public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp) => DisplayHomeAsUpEnabled = showHomeAsUp;
        public void SetDisplayShowHomeEnabled(bool showHome) => DisplayShowHomeEnabled = showHome;
    }

    public abstract class AppCompatDelegate : Java.Lang.Object
    {
        public static bool CompatVectorFromResourcesEnabled { get; set; }
    }

    // Home toggles the drawer while the hamburger indicator is shown.
    public class ActionBarDrawerToggle : Java.Lang.Object, DrawerLayout.IDrawerListener
    {
        readonly DrawerLayout drawer;

        /// <summary>
        /// The activity and both description resources are ignored; the real toggle uses them for
        /// its indicator and its accessibility text.
        /// </summary>
        public ActionBarDrawerToggle(Activity activity, DrawerLayout drawerLayout, int openDrawerContentDescRes, int closeDrawerContentDescRes)
        {
            drawer = drawerLayout;
        }

        public bool DrawerIndicatorEnabled { get; set; } = true;

        /// <summary>
        /// Both do nothing here, while the real toggle sets its indicator to match the drawer's
        /// state and the configuration.
        /// </summary>
        public void SyncState() { }
        public void OnConfigurationChanged(Configuration newConfig) { }

        public bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item == null || item.ItemId != global::Android.Resource.Id.Home || !DrawerIndicatorEnabled) return false;
            if (drawer.IsDrawerOpen(V4.View.GravityCompat.Start)) drawer.CloseDrawer(V4.View.GravityCompat.Start);
            else drawer.OpenDrawer(V4.View.GravityCompat.Start);
            return true;
        }

        /// <summary>
        /// Empty here; in AppCompat these move the indicator between hamburger and arrow as the
        /// drawer slides.
        /// </summary>
        public virtual void OnDrawerOpened(View drawerView) { }
        public virtual void OnDrawerClosed(View drawerView) { }
        public virtual void OnDrawerSlide(View drawerView, float slideOffset) { }
        public virtual void OnDrawerStateChanged(int newState) { }
    }

    // Shown as a dialog with the title, the message and one button per set button (ids android:id/button1..3).
    public class AlertDialog : Dialog
    {
        public const int ButtonPositive = -1, ButtonNegative = -2, ButtonNeutral = -3;

        readonly Dictionary<int, (string text, IDialogInterfaceOnClickListener listener)> buttons;

        AlertDialog(Builder b) : base(b.context)
        {
            buttons = new Dictionary<int, (string, IDialogInterfaceOnClickListener)>(b.buttons);
            Message = b.message;
            if (b.title != null) SetTitle(b.title);
            SetCancelable(b.cancelable);
            var content = new LinearLayout(b.context) { Orientation = global::Android.Widget.Orientation.Vertical };
            if (b.message != null) content.AddView(new TextView(b.context) { Id = global::Android.Resource.Id.Message, Text = b.message });
            foreach (var which in new[] { ButtonNegative, ButtonNeutral, ButtonPositive }.Where(buttons.ContainsKey))
            {
                var button = new Button(b.context) { Id = ButtonId(which), Text = buttons[which].text };
                button.Click += (s, e) => PressButton(which);
                content.AddView(button);
            }
            SetContentView(content);
        }

        static int ButtonId(int which) => which == ButtonPositive ? global::Android.Resource.Id.Button1
            : which == ButtonNegative ? global::Android.Resource.Id.Button2 : global::Android.Resource.Id.Button3;

        public string Message { get; }

        // The user pressing a button (ButtonPositive, ButtonNegative, ButtonNeutral): its listener runs, then the dialog closes.
        public bool PressButton(int which)
        {
            if (!buttons.TryGetValue(which, out var b)) return false;
            b.listener?.OnClick(this, which);
            Dismiss();
            return true;
        }

        public class Builder
        {
            internal readonly Context context;
            internal string title, message;
            internal bool cancelable = true;
            internal readonly Dictionary<int, (string, IDialogInterfaceOnClickListener)> buttons = new Dictionary<int, (string, IDialogInterfaceOnClickListener)>();

            public Builder(Context context) { this.context = context; }
            /// <summary>
            /// The theme is ignored here; AppCompat styles the dialog with it.
            /// </summary>
            public Builder(Context context, int themeResId) { this.context = context; }

            string S(int resId) => context.GetString(resId);
            public Builder SetTitle(int titleId) => SetTitle(S(titleId));
            public Builder SetTitle(string title) { this.title = title; return this; }
            public Builder SetMessage(int messageId) => SetMessage(S(messageId));
            public Builder SetMessage(string message) { this.message = message; return this; }
            public Builder SetCancelable(bool cancelable) { this.cancelable = cancelable; return this; }
            public Builder SetPositiveButton(int textId, IDialogInterfaceOnClickListener listener) => SetPositiveButton(S(textId), listener);
            public Builder SetPositiveButton(string text, IDialogInterfaceOnClickListener listener) { buttons[ButtonPositive] = (text, listener); return this; }
            public Builder SetNegativeButton(int textId, IDialogInterfaceOnClickListener listener) => SetNegativeButton(S(textId), listener);
            public Builder SetNegativeButton(string text, IDialogInterfaceOnClickListener listener) { buttons[ButtonNegative] = (text, listener); return this; }
            public Builder SetNeutralButton(int textId, IDialogInterfaceOnClickListener listener) => SetNeutralButton(S(textId), listener);
            public Builder SetNeutralButton(string text, IDialogInterfaceOnClickListener listener) { buttons[ButtonNeutral] = (text, listener); return this; }

            public AlertDialog Create() => new AlertDialog(this);
            public AlertDialog Show() { var d = Create(); d.Show(); return d; }
        }
    }
}

namespace Android.Support.V7.Content.Res
{
    public static class AppCompatResources
    {
        public static Drawable GetDrawable(Context context, int resId) => context.Resources.GetDrawable(resId);
    }
}

namespace Android.Support.V4.Content
{
    public static class ContextCompat
    {
        public static int GetColor(Context context, int id) => context.Resources.GetColor(id).ToArgb();
        public static Drawable GetDrawable(Context context, int id) => context.Resources.GetDrawable(id);
    }

    // content://<authority>/<name of the file's folder>/<file name>
    public class FileProvider : Java.Lang.Object
    {
        /// <summary>
        /// The authority and any configured paths are not checked: the real provider maps the file
        /// through its path metadata and throws for a file outside those roots, while here the
        /// folder's name becomes the path segment.
        /// </summary>
        public static global::Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file)
        {
            var path = file.AbsolutePath;
            var dir = System.IO.Path.GetFileName(System.IO.Path.GetDirectoryName(path));
            return global::Android.Net.Uri.Parse("content://" + authority + "/" + System.Uri.EscapeDataString(dir) + "/" + System.Uri.EscapeDataString(System.IO.Path.GetFileName(path)));
        }
    }
}

namespace Android.Support.Annotation
{
    [AttributeUsage(AttributeTargets.All)]
    public sealed class NullableAttribute : Attribute { }
}
