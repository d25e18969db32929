/*
 * Coordinator layout behavior that keeps an image view level with a toolbar. It declares any
 * Toolbar as its dependency, and on each change to that toolbar it copies the toolbar's Y to the
 * child.
 */
using System;

using Android.Support.Design.Widget;
using Android.Views;
using Android.Widget;

namespace Cytalio.Droid
{
    internal class BookmarkBehavior : CoordinatorLayout.Behavior
    {
        public override bool LayoutDependsOn(CoordinatorLayout parent, Java.Lang.Object child, View dependency)
        {
            return dependency is Toolbar;
        }

        public override bool OnDependentViewChanged(CoordinatorLayout parent, Java.Lang.Object child, View dependency)
        {
            // The cast throws if the behavior is attached to a view that is not an ImageView.
            var imgManager = (ImageView)child;            
            ModifyBookmarkDependingDependencyState(imgManager, dependency);
            return true;
        }

        private void ModifyBookmarkDependingDependencyState(ImageView child, View dependency)
        {
           child.SetY(dependency.GetY()); 
        }
    }
}
