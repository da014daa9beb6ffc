using System;

namespace Core.Date
{
    public static class DateTimeFactory
    {
        /// <summary>
        /// Today's date with the given parts replaced; unset time parts are zero.
        /// </summary>
        public static DateTime Create(int? year = null, int? month = null, int? day = null, int hour = 0, int minute = 0, int second = 0, DateTimeKind kind = DateTimeKind.Unspecified)
        {
            var today = DateTime.Today;
            return new DateTime(year ?? today.Year, month ?? today.Month, day ?? today.Day, hour, minute, second, kind);
        }

        /// <summary>
        /// The next 10 o'clock on that month and day: this year's, or next year's once it has passed.
        /// </summary>
        public static DateTime CreateLatest10oclock(int month, int day)
        {
            var now = DateTime.Now;
            var date = new DateTime(now.Year, month, day, 10, 0, 0, DateTimeKind.Local);
            return date < now ? date.AddYears(1) : date;
        }
    }
}
