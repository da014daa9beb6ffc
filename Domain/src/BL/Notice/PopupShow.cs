/*
 * Persisted record of when popups were last shown, limiting them to once per reset window. Windows
 * reset at 4:00 and 16:00 local time, and CanShow allows a show when the last one happened at or
 * before the most recent reset.
 */
namespace Domain.BL.Notice
{
    using System;

    using System.Collections.Generic;
    using System.Linq;
    using Core.Date;
    using Newtonsoft.Json;

    using Preference;

    [Preference("PopupShow")]
    public class PopupShow : IPreference<PopupShow>
    {
        static readonly SortedSet<int> SortedResetHours = new SortedSet<int> { 4, 16 };

        [JsonProperty("LastShowTime")]
        public DateTime? LastShowTime { get; set; }

        public bool CanShow()
        {
            // If not exist LastShowTime, then return true.
            if (LastShowTime == null) return true;

            var resetDate = GetLastResetTime();
            return LastShowTime <= resetDate;
        }

        /// <summary>
        /// At 10:30 the last reset is at 4:00, and at 17:00 it is at 16:00. At 2:00, before the
        /// earliest hour, it steps back one day to the 16:00 reset. So a show at 3:00 allows
        /// another at 10:30, but a show at 5:00 does not.
        /// </summary>
        static DateTime GetLastResetTime()
        {
            var now = DateTime.Now;
            if (now.Hour < SortedResetHours.Min)
            {
                return DateTimeFactory.Create(hour: SortedResetHours.Max, kind: DateTimeKind.Local)
                    .AddDays(-1);
            }

            var maxResetHour = SortedResetHours.Where(hour => hour <= now.Hour).Max();
            return DateTimeFactory.Create(hour: maxResetHour, kind: DateTimeKind.Local);
        }
    }
}
