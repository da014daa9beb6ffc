/*
 * Schedules local notifications under one fixed title in three ways: at a computed 10 o'clock time
 * for a date, at an exact time, or after a delay in seconds. The first two skip anything outside
 * the window from now to seven days ahead.
 */
namespace Domain.BL.Notification.Local
{
    using System;
    using Core.Date;
    using Core.Extensions;

    class LocalNotificationSetter
    {
        const string Title = "王子様EK";

        public static void SetFromDate(string message, int id, DateTime date)
        {
            // Only the month and day of date are passed; DateTimeFactory.CreateLatest10oclock
            // supplies the rest of the time.
            var notificationDate = DateTimeFactory.CreateLatest10oclock(date.Month, date.Day);
            if (!notificationDate.Between(DateTime.Now, DateTime.Now.AddDays(7))) return;
            Resolver.LocalNotification.Show(Title, message, id, notificationDate);
        }

        public static void SetFromDateTime(string message, int id, DateTime date)
        {
            if (!date.Between(DateTime.Now, DateTime.Now.AddDays(7))) return;
            Resolver.LocalNotification.Show(Title, message, id, date);
        }

        public static void SetFromDelay(string message, int id, double delay)
        {
            // Unlike the other two setters, this one applies no seven-day window.
            Resolver.LocalNotification.Show(Title, message, id, DateTime.Now.AddSeconds(delay));
        }
    }
}
