/*
 * Checks connectivity through the Android ConnectivityManager and reports a missing connection by
 * calling the failure callback on the given view object.
 */
using Android.App;
using Cytalio.Interfaces;
using Android.Net;
using Android.Content;
using Cytalio.Tools;
using Cytalio.Droid.Views;

namespace Cytalio.Droid.Tools
{
    public class InternetConnection : IInternetConnection
    {
        public bool IsConnect()
        {
            var connectivityManager = (ConnectivityManager) Application.Context
                .GetSystemService(Context.ConnectivityService);

            NetworkInfo networkInfo = connectivityManager.ActiveNetworkInfo;

            // IsConnectedOrConnecting also counts a network that is still connecting as connected.
            return networkInfo != null && networkInfo.IsConnectedOrConnecting;
        }

        public void ShowError(object model, object view)
        {
            ((IApiModelDataSource) view).ApiModelSuccessFailed(null, null, null);
        }

        public void HideError(object model, object view)
        {
        }
    }
}
