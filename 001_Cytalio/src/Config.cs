/*
 * Holds the API endpoint templates and picks the server base address for the current environment.
 * Templates mark their variable parts as {name} placeholders, the form UrlFormatter.FormatGet
 * fills from a dictionary keyed by those names. ApiServer and ApiServerNew are two base addresses,
 * each chosen through GetEnvVar from the value of ENV.
 */
namespace Cytalio
{
    public static class Config
    {
        /// <summary>
        /// Environment switch read by GetEnvVar on every access of ApiServer or ApiServerNew, so
        /// changing it redirects later requests: 1 selects the development address, 2 the local
        /// one, and any other value, including the default 0, selects production.
        /// </summary>
        public static int ENV { get; set; }

        public const string ApiServerAppToken = "YOUR_APP_TOKEN";
        public const string ApiCategories = "categories";
        public const string ApiCategory = "search/{catId}/page{id}?token={token}";
        public const string ApiAll = "search/page{id}?token={token}";
        public const string ApiIdea = "{id}?token={token}";


        public const string ApiLogin = "login?email={email}";
        public const string ApiRegister = "register?email={email}";
        public const string ApiUserInfo = "userinfo?token={token}";
        public const string ApiRating = "rating/{time}?token={token}"; // TOP

        public const string ApiLike = "like/{id}?token={token}";
        public const string ApiDislike = "dislike/{id}?token={token}";

        public const string ApiGetComments = "get-comments?token={token}&id={id}&limit={limit}&limit_children={limit_children}&last_id={last_id}";
        public const string ApiGetChildComments = "get-comments-children?token={token}&limit={limit}&token={token}&id_parent={id_parent}&last_id={last_id}";

        public const string ApiSaveComment = "save-comment?token={token}";
        public const string ApiDeleteComment = "delete-comment?token={token}";
        public const string ApiRestoreComment = "restore-comment?token={token}";
        public const string ApiRatingComment = "rating-comment?token={token}";

        public const string ApiAddBookmark = "add-bookmark";
        public const string ApiDeleteBookmark = "delete-bookmark";
        public const string ApiUserBookmark = "list-bookmarks";
        public const string ApiIdeasForId = "list?ids={id}";

        public const string ApiAds = "showads?token={token}";
        public const string ApiStatisticLike = "";

        public const string ApiSavePushtoken = "savepush?token={token}&push={push}&platform={platform}";

        public const string ApiPushSave = "savepush?token={token}&push={push}&platform={os}";


        /// <summary>
        /// Recomputed on each get rather than cached, so it follows later changes to ENV.
        /// </summary>
        public static string ApiServer
        {
            get { return GetEnvVar("https://www.ideas-service.example/cytalio/api/", "https://192.168.1.242:9090/", "https://127.0.0.1:9090/"); }
        }

        public static string ApiServerNew
        {
            get { return GetEnvVar("https://api.ideas-service.example/cytalio/", "https://192.168.1.242:9090/", "https://127.0.0.1:9090/"); }
        }

        /// <summary>
        /// Maps ENV to one of the three arguments; for example ENV = 2 returns local, while ENV = 5
        /// or -1 falls to the default branch and returns production.
        /// </summary>
        public static string GetEnvVar(string production, string devel, string local)
        {
            string url = null;
            switch (Config.ENV)
            {
                case 1:
                    url = devel;
                    break;
                case 2:
                    url = local;
                    break;
                default:
                    url = production;
                    break;
            }

            return url;
        }


    }
}
