namespace Cytalio.Models.Api
{
    #region Using Directives

    using Newtonsoft.Json;

    #endregion

    /// <summary>
    /// Property names keep the snake_case JSON keys so Newtonsoft maps them without attributes.
    /// NullValueHandling.Ignore on the int and bool properties makes a JSON null leave the default
    /// 0 or false instead of failing deserialization. An id of 0 is reserved, because Ideas uses
    /// such entries as ad placeholders.
    /// </summary>
    public class IdeaDataModel
    {
        /// <summary>
        /// id идеи
        /// </summary>
        public int id { get; set; }

        /// <summary>
        /// id автора идеи
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public int author { get; set; }

        /// <summary>
        /// Имя автора идеи
        /// </summary>
        public string author_name { get; set; }

        /// <summary>
        /// Фото автора идеи
        /// </summary>
        public string author_photo { get; set; }

        /// <summary>
        /// Заголовок идеи
        /// </summary>
        public string title { get; set; }

        /// <summary>
        /// Описание идеи
        /// </summary>
        public string desc { get; set; }

        /// <summary>
        /// Колличество лайков идеи
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public int likes { get; set; }

        /// <summary>
        /// Колличество дизлайков
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public int dislikes { get; set; }

        /// <summary>
        /// Голос, отданный текущим пользователем 
        /// up – мне нравиться, +1 к likes
        /// down – мне не нравиться, +1 к dislikes
        /// None – не голосовал
        /// </summary>
        public string cur_user { get; set; }

        /// <summary>
        /// Добавлена ли идея в закладки 
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public bool in_bookmarks { get; set; }

        /// <summary>
        /// Колличество комментарий
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public int comments_count { get; set; }

        public string url_to { get; set; }

        /// <summary>
        /// Дата последнего изменения 
        /// </summary>
        public string date { get; set; }

        /// <summary>
        /// Дата создания идеи 
        /// </summary>
        public string date_create { get; set; }

        /// <summary>
        /// Картинка
        /// </summary>
        public Image image { get; set; }

        /// <summary>
        /// Picture variants, each filled from the JSON key of the same name. Any key the response
        /// lacks stays null.
        /// </summary>
        public class Image
        {
            public string album_big { get; set; }
                            
            public string album_crop { get; set; }

            public string news_preview { get; set; }

            public string size_280 { get; set; }

            public string size_140 { get; set; }

            public string origin { get; set; }
        }
    } 
}
