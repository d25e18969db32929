/*
 * Keeps the session in the static CurrentUser, where a non-null Token makes UserActive true. Other
 * models use that flag to choose between server and local bookmarks. User runs register, login and
 * profile requests, and each call sets userAction so ApiAction picks the matching endpoint. A
 * token reply stores the token, then requests the profile, checks ads and uploads local bookmarks.
 * A profile reply fills CurrentUser and reports success; register and login errors map to other
 * RegInfo outcomes, and a "not_login" error deletes the stored user.
 */
namespace Cytalio.Models.Api
{
    #region Using Directives

    using System.Collections.Generic;
    
    using Cytalio.Interfaces;
    using Cytalio.Models.Db;

    #endregion

    /// <summary>
    /// Текущий пользователь
    /// </summary>
    public static class CurrentUser
    {
        /// <summary>
        /// Имя пользователя
        /// </summary>
        public static string Name { get; set; }

        /// <summary>
        /// Фото пользователя
        /// </summary>
        public static string Photo { get; set; }

        /// <summary>
        /// Токен
        /// </summary>
        public static string Token { get; set; }

        /// <summary>
        /// Email
        /// </summary>
        public static string Email { get; set; }

        /// <summary>
        /// Телефон
        /// </summary>
        public static string Phone { get; set; }

        /// <summary>
        /// Колличество закладок
        /// </summary>
        public static string Bookmarks { get; set; }

        /// <summary>
        /// Колличество комментарий
        /// </summary>
        public static string Comments { get; set; }

        /// <summary>
        /// Колличество идей
        /// </summary>
        public static string Cytalio { get; set; }

        public static string PushToken { get; set; } 


        /// <summary>
        /// Any non-null token counts, so only setting Token to null, as Clear does, ends the
        /// session in memory.
        /// </summary>
        public static bool UserActive
        {
            get
            {
                return Token != null;
            }
        }

        /// <summary>
        /// Resets every property, including PushToken, which also makes UserActive false.
        /// </summary>
        public static void Clear()
        {
            Name = null;
            Photo = null;
            Token = null;
            Email = null;
            Phone = null;
            Bookmarks = null;
            Comments = null;
            Cytalio = null;
            PushToken = null;
        }
    }

    public class User : ApiModel, IApiModel, IApiModelDataSource
    {
        private IApiModelDataSource OutDataSource;

        /// <summary>
        /// Set by each request method before sending, so ApiAction returns the endpoint for the
        /// latest call.
        /// </summary>
        private UserAction userAction;

        /// <summary>
        /// Keeps its value between replies, so a reply with none of the handled keys reports the
        /// previous outcome again.
        /// </summary>
        private RegInfo regInfo;

        public User()
        {
            this.Model = this;
        }

        /// <summary>
        /// Метод api
        /// </summary>
        /// <returns></returns>
        public string ApiAction()
        {
            string api = null;
            switch (this.userAction)
            {
                case UserAction.Register:
                    api = Config.ApiRegister;
                    break;
                case UserAction.Login:
                    // The password goes in the POST body, so it stays out of URLs and their logs.
                    api = Config.ApiLogin;
                    break;
                case UserAction.GetInfo:
                    api = Config.ApiUserInfo;
                    break;
            }
            return api;
        }

        /// <summary>
        /// Сервер
        /// </summary>
        /// <returns></returns>
        public string ApiServer()
        {
            return Config.ApiServer;
        }

        /// <summary>
        /// Регистрация
        /// </summary>
        /// <param name="_this">Слушатель ответов</param>
        /// <param name="email">Email</param>
        public void Register(IApiModelDataSource _this, string email)
        {
            this.userAction = UserAction.Register;
            this.OutDataSource = _this;
            ApiParams dataParams = new ApiParams();
            dataParams.SetMethod("GET");
            // Registration sends only the email, with no token.
            dataParams.AddGetParam("email", email);
            this.RequestApiWithParams(dataParams, this);      
        }

        /// <summary>
        /// Вход в аккаунт
        /// </summary>
        /// <param name="_this">Слушатель ответов</param>
        /// <param name="email">Email</param>
        /// <param name="pass">Пароль</param>
        public void Login(IApiModelDataSource _this, string email, string pass)
        {
            this.userAction = UserAction.Login;
            this.OutDataSource = _this;
            ApiParams dataParams = new ApiParams();
            dataParams.SetMethod("POST");
            dataParams.AddGetParam("email", email);
            dataParams.AddPostParam("pass", pass);
            this.RequestApiWithParams(dataParams, this);
        }

        /// <summary>
        /// Получить инфу о пользователе
        /// </summary>
        /// <param name="_this">Слушатель ответов</param>
        public void GetInfo(IApiModelDataSource _this)
        {
            this.userAction = UserAction.GetInfo;
            this.OutDataSource = _this;
            ApiParams dataParams = new ApiParams();
            dataParams.SetMethod("GET");
            dataParams.AddGetParam("token", CurrentUser.Token);
            this.RequestApiWithParams(dataParams, this);
        }

        public void ApiModelSuccessResult(object result, object modelSender, object lastResult)
        {
            // A null result, or data that is not a dictionary, leaves dictionary null.
            Dictionary<string, object> dictionary = (result as ApiResponse)?.data as Dictionary<string, object>;

            if (dictionary != null && dictionary.ContainsKey("error"))
            {
                // Error values other than "not_login" fall through to the normal handling below.
                if (dictionary["error"].ToString() == "not_login")
                {
                    UserDB.DeleteUser();
                    // The listener receives the plain string "not_login" as the error.
                    this.OutDataSource?.ApiModelSuccessFailed("not_login", modelSender, lastResult);
                    return;
                }
            }

            // Replies whose sender is neither this instance nor equal to the current regInfo are
            // dropped without telling the listener.
            if (modelSender.Equals(this.regInfo) || modelSender.Equals(this))
            {
                if (dictionary != null)
                {
                    if (dictionary.ContainsKey("token"))
                    {
                        // The token must be stored before GetInfo, because GetInfo reads
                        // CurrentUser.Token. GetInfo reuses the same listener, which later
                        // receives the profile outcome.
                        CurrentUser.Token = dictionary["token"].ToString();
                        this.GetInfo(this.OutDataSource);

                        // A fresh Ads instance is enough, since ShowAds is static and shared.
                        Ads ads = new Ads();
                        ads.Showads();

                        // Если есть закладки в базе, то добавляем эти закладки в api, после очищаем базу
                        BookmarksDB bookmarksDB = new BookmarksDB();
                        // Each locally stored id is passed to Bookmarks.Add with this instance as
                        // listener, and the local store is cleared once every id has been passed
                        // on.
                        List<int> bookmarksIdsFromDb = bookmarksDB.GetIds();
                        if (bookmarksIdsFromDb.Count > 0)
                        {
                            Bookmarks bookmarks = new Bookmarks();
                            foreach (int id in bookmarksIdsFromDb)
                            {
                                bookmarks.Add(this, id);
                            }

                            bookmarksDB.ClearAll();
                        }

                        // Returns without notifying the listener; the listener hears from the
                        // GetInfo reply instead.
                        return;
                    }

                    if (dictionary.ContainsKey("full_name"))
                    {
                        // Expects photo, email, phone and the three count keys to be present with
                        // non-null values, because each is read by indexer and ToString.
                        CurrentUser.Name = dictionary["full_name"].ToString();
                        CurrentUser.Photo = dictionary["photo"].ToString();
                        CurrentUser.Email = dictionary["email"].ToString();
                        CurrentUser.Phone = dictionary["phone"].ToString();
                        CurrentUser.Bookmarks = dictionary["bookmarks_count"].ToString();
                        CurrentUser.Comments = dictionary["comments_count"].ToString();
                        CurrentUser.Cytalio = dictionary["cytalio_count"].ToString();
                        new UserDB().SetData();
                        this.regInfo = RegInfo.Succsess;
                    }

                    // "email_exists" maps to UserExists and "fake_email" to EmailFail; any other
                    // text maps to RegistrationFail.
                    if (dictionary.ContainsKey("error_register"))
                    {
                        string res = dictionary["error_register"].ToString();

                        if (res == "email_exists")
                        {
                            this.regInfo = RegInfo.UserExists;
                        }
                        else if (res == "fake_email")
                        {
                            this.regInfo = RegInfo.EmailFail;
                        }
                        else
                        {
                            this.regInfo = RegInfo.RegistrationFail;
                        }
                    }

                    // Checked last, so LoginFail wins if a reply carries more than one outcome
                    // key.
                    if (dictionary.ContainsKey("error_login"))
                    {
                        this.regInfo = RegInfo.LoginFail;
                    }

                    this.OutDataSource.ApiModelSuccessResult(this.regInfo, modelSender, lastResult);
                }
                else
                {
                    // An answer that is not an object cannot be read, so it counts as a failure.
                    this.OutDataSource.ApiModelSuccessFailed(result, modelSender, lastResult);
                }
            }
        }

        /// <summary>
        /// Failures go to the listener unchanged.
        /// </summary>
        public void ApiModelSuccessFailed(object error, object modelSender, object lastResult)
        {
            this.OutDataSource.ApiModelSuccessFailed(error, modelSender, lastResult);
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
