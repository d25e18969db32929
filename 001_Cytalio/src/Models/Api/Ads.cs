/*
 * Asks the server whether ads should appear and keeps the answer in the static ShowAds flag. All
 * instances share that flag, and Ideas reads it before inserting ad slots into its lists. Showads
 * sends a GET with the current user's token and passes itself as the listener. A failed reply does
 * nothing, so the flag keeps its last value.
 */
namespace Cytalio.Models.Api
{
    #region Using Directives

    using System.Collections.Generic;

    using Cytalio.Interfaces;

    #endregion

    public class Ads : ApiModel, IApiModel, IApiModelDataSource
    {
        private IApiModelDataSource OutDataSource;

        public static bool ShowAds;

        public Ads()
        {
            this.Model = this;
        }
        /// <summary>
        /// Метод api
        /// </summary>
        /// <returns></returns>
        public string ApiAction()
        {
            return Config.ApiAds;
        }

        /// <summary>
        /// Сервер
        /// </summary>
        /// <returns></returns>
        public string ApiServer()
        {
            return Config.ApiServer;
        }

        public void Showads()
        {
            ApiParams dataParams = new ApiParams();
            dataParams.SetMethod("GET");
            dataParams.AddGetParam("token", CurrentUser.Token);
            this.RequestApiWithParams(dataParams, this);  
        }

        public void ApiModelSuccessResult(object result, object modelSender, object lastResult)
        {
            Dictionary<string, object> dictionary = (result as ApiResponse).data as Dictionary<string, object>;
            // A null "show" value yields null from ?.ToString(), which is not equal to "yes". Only
            // the exact text "yes" turns ads on; anything else turns them off.
            ShowAds = dictionary["show"]?.ToString() == "yes";
        }

        public void ApiModelSuccessFailed(object error, object modelSender, object lastResult)
        {
        
        }

        public object GetView()
        {
            if (this.OutDataSource == null)
            {
                return null;
            }

            return this.OutDataSource.GetView();
        }
    }
}
