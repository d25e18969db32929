/*
 * Per-language phrase table: for each unit it holds three format strings, indexed 0 to 2 by
 * GetWord's plural choice and formatted with the count as the only argument; GetStingByTimeForm
 * returns the array for a TimeForm, or null for an unlisted value.
 */
namespace TimeAgo
{
    internal class DateTimeFormatStrings
    {
        public string[] Seconds;
        public string[] Minutes;
        public string[] Hours;
        public string[] Days;
        public string[] Months;
        public string[] Years;

        public string[] GetStingByTimeForm(TimeForm timeForm)
        {
            switch (timeForm)
            {
                case TimeForm.SECOND:
                    return Seconds;
                case TimeForm.MINUTE:
                    return Minutes;
                case TimeForm.HOUR:
                    return Hours;
                case TimeForm.DAY:
                    return Days;
                case TimeForm.MOUNTH:
                    return Months;
                case TimeForm.YEAR:
                    return Years;
                default:
                    return null;
            }
        }
    }
}
