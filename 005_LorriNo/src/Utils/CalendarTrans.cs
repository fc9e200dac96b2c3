using System;
using System.Globalization;

namespace Utils
{
    /// <summary>
    /// Writes and reads "yyyy-MM-dd" and "yyyy-MM-dd HH:mm" in the given calendar: Persian for
    /// Type_IR (2020-03-20 is 1399-01-01), Gregorian otherwise.
    /// </summary>
    public static class CalendarTrans
    {
        private const string DateFormat = "yyyy-MM-dd";
        private const string TimeFormat = "HH:mm";

        public static string GetDateStr(CalendarType type, DateTime date)
        {
            if (type != CalendarType.Type_IR)
                return date.ToString(DateFormat, CultureInfo.InvariantCulture);
            PersianCalendar pc = new PersianCalendar();
            return string.Format("{0:0000}-{1:00}-{2:00}", pc.GetYear(date), pc.GetMonth(date), pc.GetDayOfMonth(date));
        }

        public static string GetDateTimeStr(CalendarType type, DateTime date)
        {
            return GetDateStr(type, date) + " " + date.ToString(TimeFormat, CultureInfo.InvariantCulture);
        }

        public static bool ParseDate(CalendarType type, string text, out DateTime date)
        {
            return Parse(type, text, DateFormat, out date);
        }

        public static bool ParseDateTime(CalendarType type, string text, out DateTime date)
        {
            return Parse(type, text, DateFormat + " " + TimeFormat, out date);
        }

        /// <summary>
        /// Text that does not fit the format, or names no real date, gives false and, in Persian,
        /// the current time: the date a standard picker starts with, which the picker can show.
        /// </summary>
        private static bool Parse(CalendarType type, string text, string format, out DateTime date)
        {
            if (type != CalendarType.Type_IR)
                return DateTime.TryParseExact(text, format, CultureInfo.InvariantCulture, DateTimeStyles.None, out date);
            date = DateTime.Now;
            // Persian month lengths differ from Gregorian ones, so the fields are read by hand:
            // year, month, day, then hour and minute when the format has a time.
            string[] parts = (text ?? "").Split('-', ' ', ':');
            int[] n = new int[5];
            if (parts.Length != format.Split('-', ' ', ':').Length)
                return false;
            for (int i = 0; i < parts.Length; i++)
                if (!int.TryParse(parts[i], NumberStyles.None, CultureInfo.InvariantCulture, out n[i]))
                    return false;
            try
            {
                date = new PersianCalendar().ToDateTime(n[0], n[1], n[2], n[3], n[4], 0, 0);
                return true;
            }
            catch (ArgumentOutOfRangeException)
            {
                return false;
            }
        }
    }
}
