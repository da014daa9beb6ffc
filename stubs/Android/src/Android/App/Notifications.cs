// Stand-in for Mono.Android's notifications, pending intents and alarms in Android.App. What would
// show on the phone is printed; alarms are kept in the device's data folder until the device fires them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using Android.Content;

namespace Android.App
{
    public class Notification : Java.Lang.Object
    {
        internal Notification(string title, string text)
        {
            Title = title;
            Text = text;
        }

        internal string Title { get; }
        internal string Text { get; }
    }

    public class NotificationManager : Java.Lang.Object
    {
        public void Notify(int id, Notification notification)
        {
            Console.WriteLine($"[notify] {notification.Title}: {notification.Text}");
        }

        public void CancelAll()
        {
            Console.WriteLine("[notify] cancel all");
        }

        /// <summary>
        /// Always true here; Android returns false when the user has turned off the app's
        /// notifications.
        /// </summary>
        public bool AreNotificationsEnabled() => true;
    }

    [Flags]
    public enum PendingIntentFlags
    {
        UpdateCurrent = 134217728,
        OneShot = 1073741824,
    }

    public class PendingIntent : Java.Lang.Object
    {
        internal PendingIntent(int requestCode, Intent intent)
        {
            RequestCode = requestCode;
            Intent = intent;
        }

        internal int RequestCode { get; }
        internal Intent Intent { get; }

        public IntentSender IntentSender => new IntentSender(Intent);

        /// <summary>
        /// The context and flags are ignored here. On Android, UpdateCurrent refreshes the extras
        /// of a matching pending intent and OneShot lets it be sent only once.
        /// </summary>
        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent(requestCode, intent);

        public static PendingIntent GetBroadcast(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent(requestCode, intent);
    }

    public enum AlarmType
    {
        RtcWakeup = 0,
    }

    public class AlarmManager : Java.Lang.Object
    {
        internal static readonly AlarmManager Instance = new AlarmManager();

        record Alarm(int Code, long At, string Receiver, Dictionary<string, string> Extras);

        readonly List<Alarm> alarms;

        AlarmManager()
        {
            var path = StandIn.DataPath("alarms.json");
            alarms = File.Exists(path) ? JsonSerializer.Deserialize<List<Alarm>>(File.ReadAllText(path)) : new List<Alarm>();
        }

        /// <summary>
        /// An alarm for the same request code and receiver replaces the earlier one.
        /// </summary>
        public void Set(AlarmType type, long triggerAtMillis, PendingIntent operation)
        {
            Remove(operation);
            // Only string extras are stored with the alarm, so an int extra is missing when the
            // alarm fires. Android delivers every extra of the intent.
            alarms.Add(new Alarm(operation.RequestCode, triggerAtMillis, operation.Intent.Component.AssemblyQualifiedName, operation.Intent.Extras.Strings()));
            Save();
            Console.WriteLine($"[alarm] set {operation.RequestCode} at {DateTimeOffset.FromUnixTimeMilliseconds(triggerAtMillis).LocalDateTime:yyyy-MM-dd HH:mm:ss}");
        }

        public void Cancel(PendingIntent operation)
        {
            Remove(operation);
            Save();
            Console.WriteLine($"[alarm] cancel {operation.RequestCode}");
        }

        void Remove(PendingIntent operation)
        {
            alarms.RemoveAll(a => a.Code == operation.RequestCode && a.Receiver == operation.Intent.Component.AssemblyQualifiedName);
        }

        void Save()
        {
            File.WriteAllText(StandIn.DataPath("alarms.json"), JsonSerializer.Serialize(alarms));
        }

        /// <summary>
        /// The device's "alarm" command: every kept alarm goes off now and reaches its receiver.
        /// </summary>
        public static void FireAll()
        {
            var due = Instance.alarms.ToList();
            Instance.alarms.Clear();
            Instance.Save();
            foreach (var alarm in due)
            {
                Console.WriteLine($"[alarm] fired {alarm.Code}");
                var intent = new Intent(Application.Context, Type.GetType(alarm.Receiver));
                foreach (var extra in alarm.Extras)
                {
                    intent.PutExtra(extra.Key, extra.Value);
                }
                ((BroadcastReceiver)Activator.CreateInstance(intent.Component)).OnReceive(Application.Context, intent);
            }
        }
    }
}
