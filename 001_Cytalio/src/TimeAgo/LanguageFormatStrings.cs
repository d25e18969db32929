/*
 * Holds the English and Russian phrases for elapsed time, one three-form array per unit from
 * seconds up to years. Each phrase carries the count in its {0} placeholder, so one array serves
 * every count of that unit.
 */
namespace TimeAgo
{
    /// <summary>
    /// The word forms GetWord picks from, in its slot order: one, few, many ({0} is the count).
    /// </summary>
    internal static class LanguageFormatStrings
    {
        /// <summary>
        /// English needs only a singular and a plural, so the few and many slots hold the same
        /// plural string, e.g. "{0} seconds ago".
        /// </summary>
        public static readonly DateTimeFormatStrings English = new DateTimeFormatStrings
        {
            Seconds = new[] { "{0} second ago", "{0} seconds ago", "{0} seconds ago" },
            Minutes = new[] { "{0} minute ago", "{0} minutes ago", "{0} minutes ago" },
            Hours = new[] { "{0} hour ago", "{0} hours ago", "{0} hours ago" },
            Days = new[] { "{0} day ago", "{0} days ago", "{0} days ago" },
            Months = new[] { "{0} month ago", "{0} months ago", "{0} months ago" },
            Years = new[] { "{0} year ago", "{0} years ago", "{0} years ago" }
        };

        /// <summary>
        /// Russian fills all three slots with distinct endings, e.g. "{0} минуту", "{0} минуты" and
        /// "{0} минут" for minutes.
        /// </summary>
        public static readonly DateTimeFormatStrings Russian = new DateTimeFormatStrings
        {
            Seconds = new[] { "{0} секунду назад", "{0} секунды назад", "{0} секунд назад" },
            Minutes = new[] { "{0} минуту назад", "{0} минуты назад", "{0} минут назад" },
            Hours = new[] { "{0} час назад", "{0} часа назад", "{0} часов назад" },
            Days = new[] { "{0} день назад", "{0} дня назад", "{0} дней назад" },
            Months = new[] { "{0} месяц назад", "{0} месяца назад", "{0} месяцев назад" },
            Years = new[] { "{0} год назад", "{0} года назад", "{0} лет назад" }
        };
    }
}
