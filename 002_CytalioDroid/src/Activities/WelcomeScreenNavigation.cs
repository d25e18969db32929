using System;
using Android.Content;

namespace Cytalio.Droid.Activities {
	public partial class WelcomeScreenActivity {
		/// <summary>
		/// Checks the next dot, which switches the slide through DotChanged; after the last slide
		/// the tour ends and the main screen starts.
		/// </summary>
		void NextClicked(object sender, EventArgs args) {
			int next = dots.IndexOfChild(dots.FindViewById(dots.CheckedRadioButtonId)) + 1;
			if (next < dots.ChildCount) {
				dots.Check(dots.GetChildAt(next).Id);
				return;
			}
			StartActivity(new Intent(this, typeof(MainActivity)));
			Finish();
		}
	}
}
