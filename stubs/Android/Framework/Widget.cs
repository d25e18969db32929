// Stand-in for Mono.Android's Android.Widget text and image views: TextView/EditText/Button keep text, hint, error, colours (a tap on a LinkMovementMethod text opens its link);
// CompoundButton/RadioButton keep checked; ImageView keeps what was set (resource, drawable, bitmap, URL); Toast.
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Text;
using Android.Text.Method;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public partial class TextView : View
    {
        /// <summary>
        /// These views keep their state in fields and draw nothing, unlike Android's, so a call
        /// that would only change the look leaves nothing a test can read back.
        /// </summary>
        string text = "";
        Java.Lang.ICharSequence formatted;

        public TextView(Context context) : base(context) { }
        public TextView(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }
        public TextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            if (!(attrs is XmlAttributeSet a)) return;
            if (a.Get("text") is string t) text = ResourceTable.StringValue(ResourceTable.Resolve(t)) ?? "";
            if (a.Get("hint") is string h) Hint = ResourceTable.StringValue(ResourceTable.Resolve(h));
        }
        protected TextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        // Setting the text fires TextChanged (start 0, before = old length, after = new length), as a whole replacement does on Android.
        public string Text
        {
            get => text;
            set => SetText(value ?? "", null);
        }
        public Java.Lang.ICharSequence TextFormatted
        {
            get => formatted ?? new Java.Lang.String(text);
            set => SetText(value?.ToString() ?? "", value);
        }
        void SetText(string value, Java.Lang.ICharSequence f)
        {
            var old = text;
            text = value;
            formatted = f;
            OnTextChanged(old, value);
        }
        void OnTextChanged(string old, string value) => TextChanged?.Invoke(this, new TextChangedEventArgs(value, 0, old.Length, value.Length));

        public event EventHandler<TextChangedEventArgs> TextChanged;
        public string Hint { get; set; }
        public string Error { get; set; }
        public Typeface Typeface { get; private set; }
        public bool LinksClickable { get; set; }
        IMovementMethod movementMethod;
        /// <summary>
        /// A non-null method here only sets Clickable, while Android also makes the view focusable
        /// and long-clickable and clears all three again for null, which this stub never does.
        /// </summary>
        public IMovementMethod MovementMethod { get => movementMethod; set { movementMethod = value; if (value != null) Clickable = true; } }
        public IKeyListener KeyListener { get; set; }

        public override bool PerformClick()
        {
            if (MovementMethod is LinkMovementMethod && formatted is SpannableString s && s.Spans.OfType<Android.Text.Style.URLSpan>().FirstOrDefault() is Android.Text.Style.URLSpan link)
            {
                link.OnClick(this);
                return true;
            }
            return base.PerformClick();
        }

        /// <summary>
        /// The colour, size, shadow, line spacing, link colour and all-caps setters keep nothing in
        /// this stub, while on Android each changes how the text is drawn.
        /// </summary>
        public void SetTextColor(Color color) { }
        public void SetTextSize(ComplexUnitType unit, float size) { }
        public void SetTypeface(Typeface tf) => Typeface = tf;
        /// <summary>
        /// The style is ignored here, while Android applies it and fakes bold or italic when the
        /// typeface lacks it.
        /// </summary>
        public virtual void SetTypeface(Typeface tf, TypefaceStyle style) => Typeface = tf;
        public void SetShadowLayer(float radius, float dx, float dy, Color color) { }
        public void SetLineSpacing(float add, float mult) { }
        public void SetLinkTextColor(ColorStateList colors) { }
        public void SetAllCaps(bool allCaps) { }

        public override string ScreenDescription()
        {
            var s = " \"" + Text + "\"";
            if (Text.Length == 0 && !string.IsNullOrEmpty(Hint)) s += " hint=\"" + Hint + "\"";
            if (!string.IsNullOrEmpty(Error)) s += " error=\"" + Error + "\"";
            return s + base.ScreenDescription();
        }
    }

    public partial class Button : TextView
    {
        public Button(Context context) : base(context) { Clickable = Focusable = true; }
        public Button(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }
        public Button(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { Clickable = Focusable = (attrs as XmlAttributeSet)?.Get("clickable") != "false"; }
        protected Button(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public partial class EditText : TextView
    {
        public EditText(Context context) : base(context) { Clickable = Focusable = true; }
        public EditText(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }
        public EditText(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { Clickable = Focusable = (attrs as XmlAttributeSet)?.Get("focusable") != "false"; }
        public override bool PerformClick() { RequestFocus(); return base.PerformClick(); }
        protected EditText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        /// <summary>
        /// Only the bounds are checked and no selection is kept, while on Android a valid index
        /// moves the cursor there.
        /// </summary>
        public void SetSelection(int index) { if (index < 0 || index > Text.Length) throw new Android.Util.AndroidRuntimeException("setSelection(" + index + ") out of bounds " + Text.Length); }
        public void SetCursorVisible(bool visible) { }
    }

    public partial class CompoundButton : Button
    {
        public partial class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked) { IsChecked = isChecked; }
            public bool IsChecked { get; }
        }
        bool isChecked;
        public CompoundButton(Context context) : base(context) { }
        public CompoundButton(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }
        public CompoundButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { isChecked = (attrs as XmlAttributeSet)?.Get("checked") == "true"; }
        protected CompoundButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;
        public virtual bool Checked
        {
            get => isChecked;
            set
            {
                if (isChecked == value) return;
                isChecked = value;
                CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
                (Parent as RadioGroup)?.ChildChecked(this);
            }
        }
        public virtual void Toggle() => Checked = !Checked;
        /// <summary>
        /// Returns true even when no click listener handled it, whereas Android's CompoundButton
        /// returns what View.performClick reported.
        /// </summary>
        public override bool PerformClick() { Toggle(); return base.PerformClick() | true; }
        public override string ScreenDescription() => (Checked ? " [x]" : " [ ]") + base.ScreenDescription();
    }

    public partial class RadioButton : CompoundButton
    {
        public RadioButton(Context context) : base(context) { }
        public RadioButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected RadioButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public override void Toggle() { if (!Checked) Checked = true; }
    }

    public partial class ImageView : View
    {
        public sealed partial class ScaleType : Java.Lang.Object
        {
            readonly string name;
            ScaleType(string name) { this.name = name; }
            public static readonly ScaleType CenterCrop = new ScaleType("CENTER_CROP"), CenterInside = new ScaleType("CENTER_INSIDE"), FitCenter = new ScaleType("FIT_CENTER");
            public override string ToString() => name;
        }

        public ImageView(Context context) : base(context) { }
        public ImageView(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }
        public ImageView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            if ((attrs as XmlAttributeSet)?.Get("src") is string src && ResourceTable.IdOfReference(src) is int id && id != 0)
                try { SetImageResource(id); } catch (Resources.NotFoundException) { }
        }
        protected ImageView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Drawable Drawable { get; private set; }
        // Stand-in: what was set last, for tests and the screen dump.
        public int ImageResource { get; private set; }
        public Bitmap ImageBitmap { get; private set; }
        public string LoadedUrl { get; set; }

        public virtual void SetImageResource(int resId) { ImageResource = resId; ImageBitmap = null; Drawable = resId == 0 ? null : Resources.GetDrawable(resId); }
        public virtual void SetImageDrawable(Drawable drawable) { ImageResource = 0; ImageBitmap = (drawable as BitmapDrawable)?.Bitmap; Drawable = drawable; }
        public virtual void SetImageBitmap(Bitmap bm) => SetImageDrawable(new BitmapDrawable(bm));
        /// <summary>
        /// The scale type is ignored here, unlike Android, where it decides how the image is fitted
        /// to the view.
        /// </summary>
        public void SetScaleType(ScaleType type) { }
        public override string ScreenDescription() =>
            (LoadedUrl != null ? " [" + LoadedUrl + "]" : Drawable != null ? " [" + Drawable + "]" : "") + base.ScreenDescription();
    }

    public partial class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context) { Clickable = Focusable = true; }
        public ImageButton(Context context, IAttributeSet attrs) : base(context, attrs) { Clickable = Focusable = true; }
        protected ImageButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public partial class ProgressBar : View
    {
        public ProgressBar(Context context) : base(context) { }
        public ProgressBar(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ProgressBar(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
    }

    public enum ToastLength { Short = 0, Long = 1 }

    // Show() makes the text AndroidHost.LastMessage.
    public partial class Toast : Java.Lang.Object
    {
        public Toast(Context context) { }
        public string Text { get; private set; }
        /// <summary>
        /// The duration is dropped and nothing is shown on screen, unlike Android's Toast.
        /// </summary>
        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(context) { Text = text };
        public static Toast MakeText(Context context, int resId, ToastLength duration) => MakeText(context, context.GetString(resId), duration);
        public void Show() => AndroidHost.LastMessage = Text;
    }
}
