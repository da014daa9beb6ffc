/*
 * Fixed settings shared by the notification code: the sender ID used for GCM registration, the
 * title and ID for remote notifications, and a small icon read from the application's own icon
 * resource.
 */
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.Net;

namespace Service.Droid.Notification
{
    public static class NotificationConfig
    {
        // FCM ではなく、GCM を使うので Sender ID が必要
        public static readonly string SenderId = "YOUR_GCM_SENDER_ID";

        public static readonly int PendingIntentId = 0;
        public static int SmallIconResourceId = Application.Context.ApplicationInfo.Icon;
        public static readonly string Title = "王子様EK";
        public static readonly Uri SoundUri = null;
        public static readonly int RemoteNotifyId = 0;
        public static readonly Bitmap LargeIcon = null; 
    }
}
