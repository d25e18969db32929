/*
 * Shows a swipeable full-screen gallery of the image URLs passed in the launching intent. It opens
 * at the requested page and keeps the action bar title showing the current page number out of the
 * total.
 */
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Support.V7.App;
using Android.Support.V4.View;
using System.Collections.Generic;

namespace Cytalio.Droid.Activities {
	[Activity(Label = "ImageFullscreenActivity", Theme="@style/TransparentActionBarTheme")]			
	public class ImageFullscreenActivity : AppCompatActivity {

		ViewPager pager;
		ImagePagerAdapter adapter;

		protected override void OnCreate(Bundle savedInstanceState) {
			base.OnCreate(savedInstanceState);
			SetContentView(Resource.Layout.ActivityPhotoFullscreen);
			SupportActionBar.SetDisplayHomeAsUpEnabled(true);
			SupportActionBar.SetDisplayShowHomeEnabled(true);

			pager =  FindViewById<ViewPager>(Resource.Id.pager);
			// Expects a "urls" string list extra; the adapter gets its own copy of it.
			var urls = Intent.Extras.GetStringArrayList("urls");

			adapter = new ImagePagerAdapter(this, new List<string>(urls));

			pager.Adapter = adapter;
			var position = Intent.Extras.GetInt("position", 0);
			pager.SetCurrentItem(position, false);

			// Page numbers are shown 1-based: position 0 of 5 URLs formats with 1 and 5.
			SupportActionBar.Title = string.Format(GetString(Resource.String.image_position),
				position + 1, urls.Count);

			pager.PageSelected += (sender, args) => {
				SupportActionBar.Title = string.Format(GetString(Resource.String.image_position),
					args.Position + 1, urls.Count);
			};
		}

		public override bool OnOptionsItemSelected(IMenuItem item) {
			// "Up" acts like Back, and the base handler still runs afterwards.
			if (item.ItemId == Android.Resource.Id.Home) {
				OnBackPressed();
			}
			return base.OnOptionsItemSelected(item);
		}
	}
}
