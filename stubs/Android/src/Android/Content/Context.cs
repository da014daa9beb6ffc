// Stand-in for Mono.Android's Android.Content: the context, intents, receivers and service binding.
// Starting an activity prints what the phone would open; the media scanner broadcast prints the saved file,
// and a broadcast reaches the receivers registered for its action.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.Media;
using Android.OS;
using Android.Telephony;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string TelephonyService = "phone";
        public const string NotificationService = "notification";
        public const string AlarmService = "alarm";
        public const string AudioService = "audio";

        static readonly Dictionary<string, object> services = new Dictionary<string, object>
        {
            [TelephonyService] = new TelephonyManager(),
            [NotificationService] = new NotificationManager(),
            [AudioService] = new AudioManager(),
        };

        public Context ApplicationContext => Application.Context;

        public string PackageName => PackageManager.Package;

        public PackageManager PackageManager => PackageManager.Instance;

        public ApplicationInfo ApplicationInfo { get; } = new ApplicationInfo();

        public AssetManager Assets { get; } = new AssetManager();

        public Resources Resources { get; } = new Resources();

        public object GetSystemService(string name) => name == AlarmService ? AlarmManager.Instance : services.GetValueOrDefault(name);

        public void StartActivity(Intent intent)
        {
            Console.WriteLine(intent.Action == Intent.ActionView ? $"[browser] {intent.Data}" : $"[app] start {intent.Action} {intent.Data}");
        }

        static readonly List<(BroadcastReceiver Receiver, IntentFilter Filter)> receivers = new List<(BroadcastReceiver, IntentFilter)>();

        public Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter)
        {
            receivers.Add((receiver, filter));
            return null;
        }

        public void SendBroadcast(Intent intent)
        {
            if (intent.Action == Intent.ActionMediaScannerScanFile)
            {
                Console.WriteLine($"[file] saved {intent.Data}");
            }
            // Receivers run synchronously here, inside SendBroadcast and before it returns.
            // Android delivers a broadcast asynchronously, after the sender's call has returned.
            foreach (var registered in receivers.Where(r => r.Filter.Action == intent.Action).ToList())
            {
                registered.Receiver.OnReceive(this, intent);
            }
        }
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string CategoryDefault = "android.intent.category.DEFAULT";
        public const string CategoryBrowsable = "android.intent.category.BROWSABLE";
        public const string ActionMediaScannerScanFile = "android.intent.action.MEDIA_SCANNER_SCAN_FILE";

        public Intent()
        {
        }

        public Intent(string action, Android.Net.Uri uri = null)
        {
            Action = action;
            Data = uri;
        }

        public Intent(Context packageContext, Type type)
        {
            Component = type;
        }

        public string Action { get; }

        public Android.Net.Uri Data { get; private set; }

        internal Type Component { get; }

        public Bundle Extras { get; } = new Bundle();

        public string GetStringExtra(string name) => Extras.GetString(name);

        public Intent PutExtra(string name, string value)
        {
            Extras.PutString(name, value);
            return this;
        }

        public int GetIntExtra(string name, int defaultValue) => Extras.Get(name) is Java.Lang.Integer value ? value.IntValue() : defaultValue;

        public Intent PutExtra(string name, int value)
        {
            Extras.PutInt(name, value);
            return this;
        }

        public Intent SetData(Android.Net.Uri data)
        {
            Data = data;
            return this;
        }

        /// <summary>
        /// The flags are dropped here, unlike Android, which adds them to the intent's flags.
        /// </summary>
        public Intent AddFlags(ActivityFlags flags) => this;
    }

    [Flags]
    public enum ActivityFlags
    {
        NewTask = 268435456,
    }

    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context context, Intent intent);
    }

    public class IntentFilter : Java.Lang.Object
    {
        public IntentFilter(string action)
        {
            Action = action;
        }

        internal string Action { get; }
    }

    public interface IServiceConnection
    {
        void OnServiceConnected(ComponentName name, IBinder service);

        void OnServiceDisconnected(ComponentName name);
    }

    public class ComponentName : Java.Lang.Object
    {
    }

    public enum Bind
    {
        AutoCreate = 1,
    }

    public class IntentSender : Java.Lang.Object
    {
        internal IntentSender(Intent intent)
        {
            Intent = intent;
        }

        internal Intent Intent { get; }
    }
}
