// Stand-in for Mono.Android's Android.Views.Animations, Android.Animation and Android.Views.InputMethods. Nothing moves:
// an animation's start and end events come on the looper after its offset and duration (times AndroidHost.AnimationScale).
using System;
using System.Globalization;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Util;

namespace Android.Views.Animations
{
    public partial class Animation : Java.Lang.Object
    {
        public interface IAnimationListener : IJavaObject
        {
            void OnAnimationStart(Animation animation);
            void OnAnimationEnd(Animation animation);
            void OnAnimationRepeat(Animation animation);
        }
        public partial class AnimationStartEventArgs : EventArgs { public AnimationStartEventArgs(Animation a) { Animation = a; } public Animation Animation { get; } }
        public partial class AnimationEndEventArgs : EventArgs { public AnimationEndEventArgs(Animation a) { Animation = a; } public Animation Animation { get; } }

        IAnimationListener listener;
        int generation;

        public Animation() { }
        public virtual long Duration { get; set; }
        public long StartOffset { get; set; }
        public bool FillAfter { get; set; }
        // -1 (infinite) never ends.
        public int RepeatCount { get; set; }

        public event EventHandler<AnimationStartEventArgs> AnimationStart;
        public event EventHandler<AnimationEndEventArgs> AnimationEnd;
        public void SetAnimationListener(IAnimationListener l) => listener = l;

        internal static long Scaled(long ms) => (long)(ms * AndroidHost.AnimationScale);

        public void Start()
        {
            int gen = ++generation;
            var looper = AndroidHost.MainLooper;
            looper.Enqueue(Scaled(StartOffset), () =>
            {
                if (gen != generation) return;
                listener?.OnAnimationStart(this);
                AnimationStart?.Invoke(this, new AnimationStartEventArgs(this));
            });
            if (RepeatCount < 0) return;
            looper.Enqueue(Scaled(StartOffset + Duration * (RepeatCount + 1)), () =>
            {
                if (gen != generation) return;
                listener?.OnAnimationEnd(this);
                AnimationEnd?.Invoke(this, new AnimationEndEventArgs(this));
            });
        }

        /// <summary>
        /// Pending start and end callbacks are dropped by the generation check, and no end event is
        /// raised, unlike Android, whose cancel() reports onAnimationEnd for an animation that has
        /// started.
        /// </summary>
        public void Cancel() => generation++;
    }

    public partial class AlphaAnimation : Animation
    {
        public AlphaAnimation(float fromAlpha, float toAlpha) { FromAlpha = fromAlpha; ToAlpha = toAlpha; }
        public float FromAlpha { get; }
        public float ToAlpha { get; }
    }

    public partial class AnimationSet : Animation
    {
        /// <summary>
        /// The shareInterpolator argument is ignored, as there is no interpolation here.
        /// </summary>
        public AnimationSet(bool shareInterpolator) { }
        /// <summary>
        /// The child itself is not kept: it only stretches this set's Duration to its own offset
        /// plus duration times its run count, so a child's own listeners and events never fire.
        /// Android's AnimationSet keeps its children.
        /// </summary>
        public void AddAnimation(Animation a) { Duration = Math.Max(Duration, a.StartOffset + a.Duration * (Math.Max(0, a.RepeatCount) + 1)); }
    }

    public static partial class AnimationUtils
    {
        // Reads Resources/anim/<name>.xml: <set> or a single alpha/scale/translate/rotate; duration, startOffset, repeatCount, fillAfter.
        public static Animation LoadAnimation(Context context, int id)
        {
            var path = ResourceTable.FindFile("anim", ResourceTable.NameOf(id), ".xml") ?? throw new Resources.NotFoundException("anim resource #0x" + id.ToString("x"));
            return Build(XDocument.Load(path).Root);
        }

        static Animation Build(XElement e)
        {
            string A(string n) => ResourceTable.Resolve(e.Attribute(XName.Get(n, XmlAttributeSet.AndroidNs))?.Value);
            float F(string n, float d) => float.TryParse(A(n), NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : d;
            Animation a;
            if (e.Name.LocalName == "set")
            {
                var set = new AnimationSet(true);
                foreach (var c in e.Elements()) set.AddAnimation(Build(c));
                a = set;
            }
            else if (e.Name.LocalName == "alpha") a = new AlphaAnimation(F("fromAlpha", 1), F("toAlpha", 1));
            else a = new Animation();
            if (A("duration") is string d) a.Duration = long.Parse(d, CultureInfo.InvariantCulture);
            if (A("startOffset") is string o) a.StartOffset = long.Parse(o, CultureInfo.InvariantCulture);
            if (A("repeatCount") is string r) a.RepeatCount = r == "infinite" ? -1 : int.Parse(r, CultureInfo.InvariantCulture);
            if (A("fillAfter") == "true") a.FillAfter = true;
            return a;
        }
    }
}

namespace Android.Animation
{
    public partial class Animator : Java.Lang.Object
    {
        public event EventHandler AnimationEnd;
        protected void OnEnd() => AnimationEnd?.Invoke(this, EventArgs.Empty);
    }

    // Steps from the first value to the last (ints and floats interpolated) in frames of about 50 ms on the looper.
    public partial class ValueAnimator : Animator
    {
        public partial class AnimatorUpdateEventArgs : EventArgs
        {
            public AnimatorUpdateEventArgs(ValueAnimator animation) { Animation = animation; }
            public ValueAnimator Animation { get; }
        }

        Java.Lang.Object[] values = new Java.Lang.Object[0];
        int generation;
        public long Duration { get; private set; } = 300;
        public Java.Lang.Object AnimatedValue { get; private set; }
        public event EventHandler<AnimatorUpdateEventArgs> Update;

        public void SetObjectValues(params Java.Lang.Object[] v) => values = v;
        public ValueAnimator SetDuration(long duration) { Duration = duration; return this; }

        Java.Lang.Object ValueAt(float t)
        {
            if (values.Length == 0) return null;
            if (values.Length == 1) return values[0];
            float pos = t * (values.Length - 1);
            int i = Math.Min((int)pos, values.Length - 2);
            float f = pos - i;
            Java.Lang.Object a = values[i], b = values[i + 1];
            double Num(Java.Lang.Object o) => double.Parse(o.ToString(), CultureInfo.InvariantCulture);
            if (a is Java.Lang.Integer && b is Java.Lang.Integer) return new Java.Lang.Integer((int)Math.Round(Num(a) + (Num(b) - Num(a)) * f));
            if (a is Java.Lang.Float && b is Java.Lang.Float) return new Java.Lang.Float((float)(Num(a) + (Num(b) - Num(a)) * f));
            return f < 1 ? a : b;
        }

        public void Start()
        {
            int gen = ++generation;
            int frames = (int)Math.Max(1, Duration / 50);
            for (int k = 0; k <= frames; k++)
            {
                float t = (float)k / frames;
                bool last = k == frames;
                AndroidHost.MainLooper.Enqueue(Android.Views.Animations.Animation.Scaled(Duration * k / frames), () =>
                {
                    if (gen != generation) return;
                    AnimatedValue = ValueAt(t);
                    Update?.Invoke(this, new AnimatorUpdateEventArgs(this));
                    if (last) OnEnd();
                });
            }
        }

        public void Cancel() => generation++;
    }
}

namespace Android.Views.InputMethods
{
    public enum ShowFlags { Implicit = 1, Forced = 2 }
    [Flags] public enum HideSoftInputFlags { None = 0, ImplicitOnly = 1, NotAlways = 2 }

    // The soft keyboard is only a flag (AndroidHost.KeyboardShown).
    public partial class InputMethodManager : Java.Lang.Object
    {
        /// <summary>
        /// The token and flags are ignored and true is always returned, even when the keyboard was
        /// already hidden.
        /// </summary>
        public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags) { AndroidHost.KeyboardShown = false; return true; }
        public bool ShowSoftInput(View view, ShowFlags flags) { AndroidHost.KeyboardShown = true; return true; }
    }
}
