/*
 * Holds the YouTube API key as a compile-time string constant.
 */
namespace Cytalio.Droid
{
    class Youtube
    {
        #region public const string YoutubeApiKey
        public const string YoutubeApiKey = "YOUR_YOUTUBE_API_KEY";
        #endregion
    }
}
