/*
 * Feeds a ViewPager with one page per image URL. Each page is inflated from the given layout, its
 * image is loaded by Glide with a placeholder, and the page is added to the container, then
 * removed again when the pager discards it. When the page layout is idea_view_page, tapping a page
 * opens the fullscreen image activity with the URL list and the pager's current index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using static Android.Resource;
using Android.Support.V4.View;
using Android.Views;
using Android.Widget;
using Com.Bumptech.Glide;

namespace Cytalio.Droid
{
    internal class ImagePagerAdapter : PagerAdapter
    {
        private Context ctx;
        private LayoutInflater mLayoutInflater;
        private List<string> urls;
        private int startPosition;
        private Drawable startImage;
        private int pageLayout;

        public ImagePagerAdapter(Context ctx, List<string> urls, int pageLayout = Resource.Layout.image_page, int startPosition = 0, Drawable startImage = null)
        {
            this.ctx = ctx;
            mLayoutInflater = (LayoutInflater)ctx.GetSystemService(Context.LayoutInflaterService);
            this.urls = urls;
            this.pageLayout = pageLayout;
            this.startPosition = startPosition;
            this.startImage = startImage;
        }

        private void ImageClick(object sender, EventArgs ea)
        {
            // Opens the gallery full screen at the page shown in the pager.
            var bundle = new Android.OS.Bundle();
            bundle.PutStringArrayList("urls", urls);
            // The page was added to the ViewPager passed to InstantiateItem, so its parent's
            // CurrentItem is the visible index, e.g. 2 while the third URL is shown.
            bundle.PutInt("position", ((ViewPager)((View)sender).Parent).CurrentItem);
            ctx.StartActivity(new Intent(ctx, typeof(Activities.ImageFullscreenActivity)).PutExtras(bundle));
        }

        public override bool IsViewFromObject(View view, Java.Lang.Object @object)
        {
            // Pages are the inflated root views themselves, so reference equality matches them;
            // the cast expects the layout root to be a RelativeLayout.
            return view == (RelativeLayout)@object;
        }

        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            var itemView = mLayoutInflater.Inflate(pageLayout, container, false);
            var imageView = itemView.FindViewById<ImageView>(Resource.Id.imageView);
            Glide.With(ctx).Load(urls.ElementAt(position)).Apply(new Com.Bumptech.Glide.Request.RequestOptions().Placeholder(Resource.Drawable.sample_background_image)).Into(imageView);
            container.AddView(itemView);
            // Only pages built from this layout respond to taps.
            if (pageLayout == Resource.Layout.idea_view_page)
                itemView.Click += ImageClick;
            return itemView;
        }

        public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object)
        {
            container.RemoveView((RelativeLayout)@object);
        }

        public override int Count
        {
            get { return urls.Count; }
        }
    }
}
