/*
 * AppBarLayout behavior that stops the app bar from being dragged by touches that start on the bar
 * itself.
 */
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Util;
using Android.Views;
using Java.Lang;
using System;
using static Android.Support.Design.Widget.AppBarLayout;

namespace Cytalio.Droid.Ui {

    class FixedAppBarLayoutBehavior : AppBarLayout.Behavior {
        public FixedAppBarLayoutBehavior(Context context, IAttributeSet attrs) : base(context, attrs) {
            SetDragCallback(new FixedDragCallBack());
        }

        private class FixedDragCallBack : Behavior.DragCallback {
            public override bool CanDrag(Java.Lang.Object @object) {
                // Returning false for every app bar refuses each drag that begins on it.
                return false;
            }
        }
    }
}
