/*
 * TextView with the shared regular font whose text is the app_version string, a space, then the
 * installed package's version name. Each constructor builds that text after the base constructor
 * has set the font.
 */
using Android.Content;
using Android.Content.PM;
using Android.Util;
using System;
using Cytalio.Droid.Tools;

namespace Cytalio.Droid.Ui {
	class TextViewAppVersion : TextViewFont {

		public TextViewAppVersion(Context context) : base(context) {
			// Looks up this app's own package with flags 0, which still returns VersionName.
			String subText = String.Format("{0} {1}", context.GetString(Resource.String.app_version), 
				context.ApplicationContext.PackageManager.GetPackageInfo(context.ApplicationContext.PackageName, 0).VersionName);
			this.Text = subText;
        }

		public TextViewAppVersion(Context context, IAttributeSet attrs) : base(context, attrs) {
			// Same text as the single-argument constructor, built after XML attributes are
			// applied.
			String subText = String.Format("{0} {1}", context.GetString(Resource.String.app_version),
				context.ApplicationContext.PackageManager.GetPackageInfo(context.ApplicationContext.PackageName, 0).VersionName);
			this.Text = subText;
        }

		public TextViewAppVersion(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) {
			// Same text again, so every creation path shows the version.
			String subText = String.Format("{0} {1}", context.GetString(Resource.String.app_version),
				context.ApplicationContext.PackageManager.GetPackageInfo(context.ApplicationContext.PackageName, 0).VersionName);
			this.Text = subText;
        }
	}

	
}
