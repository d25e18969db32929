/*
 * CoordinatorLayout that absorbs the left, top and right system window insets itself and lets only
 * the bottom inset reach the base layout. It does this on both inset paths: the legacy
 * FitSystemWindows Rect and the WindowInsets dispatch. The absorbed values are recorded in
 * mInsets.
 */
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using System;

namespace Cytalio.Droid.Ui {
    /// <summary>
    /// Because for some reason, TranslucentStatus theme does not fit system windows inset to CoordinatorLayout: it's height
    /// is equal to window (without insets).
    /// Sample from: https://stackoverflow.com/a/43707522
    /// </summary>
    class CustomCoordinatorLayout : Android.Support.Design.Widget.CoordinatorLayout {
        /// <summary>
        /// Holds left, top and right insets at indices 0, 1 and 2; index 3 is never written here.
        /// </summary>
        int[] mInsets = new int[4];

        public CustomCoordinatorLayout(Context context) : base(context) {
        }

        public CustomCoordinatorLayout(Context context, IAttributeSet attrs) : base(context, attrs) {
        }

        public CustomCoordinatorLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) {
        }

        protected CustomCoordinatorLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) {
        }

        protected override bool FitSystemWindows(Rect insets) {
            // On KitKat and above the values are saved and then zeroed in the Rect before the base
            // sees it; the bottom inset is left intact.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.Kitkat) {
                mInsets[0] = insets.Left;
                mInsets[1] = insets.Top;
                mInsets[2] = insets.Right;
                insets.Left = 0;
                insets.Top = 0;
                insets.Right = 0;
            }

            return base.FitSystemWindows(insets);
        }

        public override WindowInsets ComputeSystemWindowInsets(WindowInsets insets, Rect outLocalInsets) {
            // Zeroes left, top and right on every API level so those sides are never applied as
            // local insets.
            outLocalInsets.Left = 0;
            outLocalInsets.Top = 0;
            outLocalInsets.Right = 0;
            return base.ComputeSystemWindowInsets(insets, outLocalInsets);
        }

        public override WindowInsets OnApplyWindowInsets(WindowInsets insets) {
            // Below KitKat the insets are returned without calling the base, so the base does not
            // handle them.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.Kitkat) {
                mInsets[0] = insets.SystemWindowInsetLeft;
                mInsets[1] = insets.SystemWindowInsetTop;
                mInsets[2] = insets.SystemWindowInsetRight;

                // Only the bottom inset survives: insets of (0, 72, 0, 96) reach the base as (0,
                // 0, 0, 96).
                return base.OnApplyWindowInsets(insets.ReplaceSystemWindowInsets(0, 0, 0, insets.SystemWindowInsetBottom));
            }

            return insets;
        }
    }
}
