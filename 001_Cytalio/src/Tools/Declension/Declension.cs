/*
 * Picks the Russian plural form of a fixed word for a number, using the usual rule on its last two
 * digits.
 */
namespace Cytalio.Tools.Declension
{
    public static class Declension
    {
        public enum Words
        {
            days,
            hours,
            minutes,
            leftComment,
            thing
        }
        
        public static string GetDeclension(int number, Words timeType)
        {
            string d1d;
            string d2d;
            string d3d;

            switch (timeType)
            {
                case Words.days:
                    d1d = "день";
                    d2d = "дня";
                    d3d = "дней";
                    break;
                case Words.hours:
                    d1d = "час";
                    d2d = "часа";
                    d3d = "часов";
                    break;

                case Words.minutes:
                    d1d = "минута";
                    d2d = "минуты";
                    d3d = "минут";
                    break;
                case Words.leftComment:
                    d1d = "предыдущий ответ";
                    d2d = "предыдущих ответа";
                    d3d = "предыдущих ответов";
                    break;
                case Words.thing:
                    d1d = "штука";
                    d2d = "штуки";
                    d3d = "штук";
                    break;
                // An unlisted enum value gets the day forms.
                default:
                    d1d = "день";
                    d2d = "дня";
                    d3d = "дней";
                    break;

            }

            // Only the last two digits matter: 112 becomes 12 and takes the third form, while 104
            // becomes 4 and takes the second. A negative number keeps its sign under %, so -1
            // matches no case and takes the third form.
            number = number % 100;

            if (number >= 11 && number <= 19)
            {
                return d3d;
            }

            // Example: 21 has last digit 1 and takes the first form, 23 the second, 25 or 30 the
            // third.
            switch (number % 10)
            {
                case 1: return d1d;
                case 2:
                case 3:
                case 4:
                    return d2d;
                default:
                    return d3d;
            }
        }
    }
}
