using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Domain.BL.Notification.Local;
using Newtonsoft.Json;
using Service.Droid.Notification.Local;

namespace Service.Droid.Notification
{
    /// <summary>
    /// Local notifications through AlarmManager: each id is one alarm whose intent carries the
    /// notification to LocalNotificationReceiver, which posts it.
    /// </summary>
    public class LocalNotification : ILocalNotification
    {
        /// <summary>
        /// Ids of the alarms set since the app started, so that DeleteAll can cancel them.
        /// </summary>
        static readonly HashSet<int> ids = new HashSet<int>();

        public void Show(string title, string body, int id = 0)
        {
            Notifier.Notify(title, body, id);
        }

        public void Show(string title, string body, int id, DateTime notifyTime)
        {
            var json = JsonConvert.SerializeObject(new Local.LocalNotification { Title = title, Body = body, Id = id });
            Alarms.Set(AlarmType.RtcWakeup, new DateTimeOffset(notifyTime).ToUnixTimeMilliseconds(), CreatePendingIntent(id, json));
            ids.Add(id);
        }

        public void Cancel(int id)
        {
            Alarms.Cancel(CreatePendingIntent(id));
            ids.Remove(id);
        }

        internal static void CancelAll()
        {
            foreach (var id in ids.ToList())
            {
                new LocalNotification().Cancel(id);
            }
        }

        static AlarmManager Alarms => (AlarmManager)Application.Context.GetSystemService(Context.AlarmService);

        /// <summary>
        /// The id is the request code, so an intent for the same id replaces or cancels the earlier
        /// alarm.
        /// </summary>
        static PendingIntent CreatePendingIntent(int id, string json = null)
        {
            var intent = new Intent(Application.Context, typeof(LocalNotificationReceiver));
            if (json != null)
            {
                intent.PutExtra(LocalNotificationReceiver.LocalNotificationKey, json);
            }
            return PendingIntent.GetBroadcast(Application.Context, id, intent, PendingIntentFlags.UpdateCurrent);
        }
    }
}
