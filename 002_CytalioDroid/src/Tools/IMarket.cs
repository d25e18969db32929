/*
 * Supplies the app-store URI to open for a given context.
 */
using System;


using Android.Content;
using Android.Net;

namespace Cytalio.Droid.Tools {
	public interface IMarket {
		Android.Net.Uri getMarketURI(Context context);
	}
}
