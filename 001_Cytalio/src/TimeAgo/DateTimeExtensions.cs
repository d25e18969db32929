/*
 * Formats the gap between a date and a reference time, now by default, as a phrase in the
 * culture's language. TimeAgo picks the largest fitting unit, GetWord picks one of three plural
 * forms for the count, and GetFormatString supplies the culture's strings, using English for any
 * language other than Russian.
 */
using System;
using System.Globalization;

namespace TimeAgo
{
    public static class DateTimeExtensions
    {
        public static string TimeAgo(this DateTime dateTime)
        {
            return TimeAgo(dateTime, CultureInfo.CurrentUICulture);
        }

        public static string TimeAgo(this DateTime dateTime, CultureInfo cultureInfo)
        {
            return TimeAgo(dateTime, DateTime.Now, cultureInfo);
        }

        public static string TimeAgo(this DateTime dateTime, DateTime relativeTo, CultureInfo cultureInfo)
        {
            if (cultureInfo == null)
            {
                throw new ArgumentNullException("cultureInfo");
            }

            var ts = relativeTo - dateTime;
            var timeFormatStrings = GetFormatString(cultureInfo);
            // Years and months round up on any remainder: 400 days is 1 full year plus 35 days,
            // giving 2 years; 365 days is not over the limit and gives 13 months, since 365 / 30 =
            // 12 with remainder 5.
            if (ts.Days > 365) /*YEAR*/
            {
                int counter = ts.Days / 365;
                if (ts.Days % 365 != 0)
                    counter += 1;
                return GetWord(counter, TimeForm.YEAR, timeFormatStrings);
            }
            if (ts.Days > 30) /*MOUNTH*/
            {
                int counter = ts.Days / 30;
                if (ts.Days % 30 != 0)
                    counter += 1;
                return GetWord(counter, TimeForm.MOUNTH, timeFormatStrings);
            }
            if (ts.Days > 0) /*DAY*/
            {
                return GetWord(ts.Days,  TimeForm.DAY, timeFormatStrings);
            }
            if (ts.Hours > 0) /*HOUR*/
            {
                return GetWord(ts.Hours, TimeForm.HOUR, timeFormatStrings);
            }
            if (ts.Minutes > 0)
            {
                return GetWord(ts.Minutes, TimeForm.MINUTE, timeFormatStrings);
            }
            // A date after relativeTo makes the parts negative; a nonzero negative seconds part
            // fails both checks and reaches the exception.
            if (ts.Seconds > 1 || ts.Seconds == 0)
            {
                return GetWord(ts.Seconds, TimeForm.SECOND, timeFormatStrings);
            }
            if (ts.Seconds == 1)
            {
                return GetWord(ts.Seconds, TimeForm.SECOND, timeFormatStrings);
            }
            throw new NotSupportedException("The DateTime object does not have a supported value.");
        }

        /// <summary>
        /// Chooses the form index by the count's last digit, Russian style: 1, 21 and 31 use form
        /// 0; 2-4 and 22-24 use form 1; 5-20, 25 and 30 use form 2. A count of 0 matches no branch
        /// and yields an empty string.
        /// </summary>
        private static string GetWord(int count, TimeForm form, DateTimeFormatStrings timeFormatStrings)
        {
            if (count == 1 || (count > 20 && count%10 == 1))
            {
                return string.Format(timeFormatStrings.GetStingByTimeForm(form)[0], count);
            }
            if (count > 1 && count < 5 || (count > 20 && (count % 10 > 1 && count % 10 < 5)))
            {
                return string.Format(timeFormatStrings.GetStingByTimeForm(form)[1], count);
            }
            if (count >= 5 && count <= 20 || (count > 20 && (count % 10 >= 5 || count % 10 == 0)))
            {
                return string.Format(timeFormatStrings.GetStingByTimeForm(form)[2], count);
            }
            return "";
        }

        internal static DateTimeFormatStrings GetFormatString(CultureInfo cultureInfo)
        {
            switch (cultureInfo.TwoLetterISOLanguageName)
            {
                case "en":
                    return LanguageFormatStrings.English;

                case "ru":
                    return LanguageFormatStrings.Russian;

                default:
                    return LanguageFormatStrings.English;
            }
        }
    }
}
