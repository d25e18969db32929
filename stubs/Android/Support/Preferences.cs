// Stand-in for the support library's preferences (Android.Support.V7.Preferences): PreferenceFragmentCompat reads
// Resources/xml/<name>.xml into Preferences shown as a list; switches keep Checked in the default SharedPreferences.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Android.Support.V7.Preferences
{
    public class Preference : Java.Lang.Object
    {
        internal TextView row;
        internal string defaultValue, layout;

        public Preference(Context context) { Context = context; }

        public Context Context { get; }
        public string Key { get; set; }
        public string Title { get; set; }
        public string Summary { get; set; }
        public bool Enabled { get; set; } = true;
        public ISharedPreferences SharedPreferences => PreferenceManager.GetDefaultSharedPreferences(Context);

        public event EventHandler<PreferenceClickEventArgs> PreferenceClick;

        public class PreferenceClickEventArgs : EventArgs
        {
            public PreferenceClickEventArgs(bool handled, Preference preference) { Handled = handled; Preference = preference; }
            public bool Handled { get; set; }
            public Preference Preference { get; }
        }

        // The user tapping the preference: a switch toggles first, then PreferenceClick is raised.
        public bool PerformClick()
        {
            if (!Enabled) return false;
            OnClick();
            PreferenceClick?.Invoke(this, new PreferenceClickEventArgs(true, this));
            Refresh();
            return true;
        }

        protected virtual void OnClick() { }
        internal virtual void Load() { }
        internal virtual string RowText => Summary == null ? Title : Title + "\n" + Summary;
        internal virtual void Refresh() { if (row != null) row.Text = RowText; }
    }

    public class PreferenceGroup : Preference
    {
        readonly List<Preference> children = new List<Preference>();
        public PreferenceGroup(Context context) : base(context) { }
        public int PreferenceCount => children.Count;
        public Preference GetPreference(int index) => children[index];
        public bool AddPreference(Preference preference) { children.Add(preference); return true; }
        internal IEnumerable<Preference> All => children.SelectMany(c => new[] { c }.Concat(c is PreferenceGroup g ? g.All : Enumerable.Empty<Preference>()));
        public Preference FindPreference(string key) => All.FirstOrDefault(p => p.Key == key);
    }

    public class PreferenceScreen : PreferenceGroup { public PreferenceScreen(Context context) : base(context) { } }
    public class PreferenceCategory : PreferenceGroup { public PreferenceCategory(Context context) : base(context) { } }

    public class TwoStatePreference : Preference
    {
        bool isChecked;
        public TwoStatePreference(Context context) : base(context) { }

        public bool Checked
        {
            get => isChecked;
            set
            {
                bool changed = isChecked != value;
                isChecked = value;
                if (changed && Key != null) SharedPreferences.Edit().PutBoolean(Key, value).Apply();
                Refresh();
            }
        }

        protected override void OnClick() => Checked = !Checked;

        // The stored value, or else android:defaultValue (then stored, as Android does).
        internal override void Load()
        {
            var sp = SharedPreferences;
            if (Key != null && sp.Contains(Key)) isChecked = sp.GetBoolean(Key, false);
            else Checked = string.Equals(defaultValue, "true", StringComparison.OrdinalIgnoreCase);
        }

        internal override void Refresh() { base.Refresh(); if (row is CompoundButton c) c.Checked = Checked; }
    }

    public class CheckBoxPreference : TwoStatePreference { public CheckBoxPreference(Context context) : base(context) { } }
    public class SwitchPreferenceCompat : TwoStatePreference { public SwitchPreferenceCompat(Context context) : base(context) { } }
    public class SwitchPreference : TwoStatePreference { public SwitchPreference(Context context) : base(context) { } }

    public class PreferenceManager : Java.Lang.Object
    {
        public static ISharedPreferences GetDefaultSharedPreferences(Context context)
            => context.GetSharedPreferences(context.PackageName + "_preferences", FileCreationMode.Private);
    }

    public abstract class PreferenceFragmentCompat : V4.App.Fragment
    {
        public const string ArgPreferenceRoot = "android.support.v7.preference.PreferenceFragmentCompat.PREFERENCE_ROOT";

        public PreferenceScreen PreferenceScreen { get; set; }

        public abstract void OnCreatePreferences(Bundle savedInstanceState, string rootKey);

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            OnCreatePreferences(savedInstanceState, Arguments?.GetString(ArgPreferenceRoot));
        }

        public void SetPreferencesFromResource(int preferencesResId, string rootKey)
        {
            var root = (PreferenceScreen)Build(XDocument.Load(Resources.GetXml(preferencesResId)).Root);
            if (rootKey != null) root = root.FindPreference(rootKey) as PreferenceScreen ?? throw new ArgumentException("no PreferenceScreen with key " + rootKey);
            PreferenceScreen = root;
        }

        Preference Build(XElement e)
        {
            Preference p;
            // Element names other than the five listed become a plain Preference here, and only
            // key, title, summary, defaultValue and layout are read, whereas the library's
            // inflater builds the class the element names and fails on a name it cannot find.
            switch (e.Name.LocalName.Split('.').Last())
            {
                case "PreferenceScreen": p = new PreferenceScreen(Activity); break;
                case "PreferenceCategory": p = new PreferenceCategory(Activity); break;
                case "CheckBoxPreference": p = new CheckBoxPreference(Activity); break;
                case "SwitchPreferenceCompat": p = new SwitchPreferenceCompat(Activity); break;
                case "SwitchPreference": p = new SwitchPreference(Activity); break;
                default: p = new Preference(Activity); break;
            }
            string A(string name) => Resolve((string)e.Attributes().FirstOrDefault(a => a.Name.LocalName == name));
            p.Key = A("key");
            p.Title = A("title");
            p.Summary = A("summary");
            p.defaultValue = A("defaultValue");
            p.layout = A("layout");
            if (p is PreferenceGroup g) foreach (var c in e.Elements()) g.AddPreference(Build(c));
            p.Load();
            return p;
        }

        // "@string/name" is looked up in the app's resources.
        string Resolve(string value)
        {
            if (value == null || !value.StartsWith("@string/")) return value;
            int id = Resources.GetIdentifier(value.Substring(8), "string", Activity.PackageName);
            return id == 0 ? value : Resources.GetString(id);
        }

        public Preference FindPreference(string key) => PreferenceScreen?.FindPreference(key);

        /// <summary>
        /// Both divider setters ignore their argument; nothing is drawn between rows, unlike the
        /// library, which draws the given divider.
        /// </summary>
        public void SetDivider(Drawable divider) { }
        public void SetDividerHeight(int height) { }

        // A vertical list: a row per preference (category titles as plain rows, a switch as a CompoundButton, android:layout inflated
        // as given); tapping a row clicks its preference.
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The library lists preferences in a RecyclerView with categories as headers; here
            // every preference, nested ones included, becomes one flat row in a LinearLayout, in
            // depth-first order.
            var list = new LinearLayout(Activity) { Orientation = Orientation.Vertical };
            foreach (var p in PreferenceScreen?.All ?? Enumerable.Empty<Preference>())
            {
                // A custom android:layout is inflated as is, with no click handler and without the
                // title or summary written into it, whereas the library binds both into that
                // layout and handles taps on it.
                if (p.layout != null) { list.AddView(LayoutInflater.From(Activity).Inflate(Resources.GetIdentifier(p.layout.Substring(8), "layout", Activity.PackageName), list, false)); continue; }
                var row = p.row = p is TwoStatePreference ? new CompoundButton(Activity) : new TextView(Activity);
                p.Refresh();
                if (!(p is PreferenceCategory)) row.Click += (s, e) => p.PerformClick();
                list.AddView(row);
            }
            return list;
        }
    }
}
