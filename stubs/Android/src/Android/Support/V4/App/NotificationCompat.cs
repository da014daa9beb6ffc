// Stand-in for the Android support library's NotificationCompat (Android.Support.V4.App).
using Android.App;
using Android.Content;
using Android.Graphics;

namespace Android.Support.V4.App
{
    public class NotificationCompat : Java.Lang.Object
    {
        public class Builder : Java.Lang.Object
        {
            string title;
            string text;

            public Builder(Context context)
            {
            }

            public Builder SetAutoCancel(bool autoCancel) => this;

            public Builder SetContentIntent(PendingIntent intent) => this;

            public Builder SetSmallIcon(int icon) => this;

            public Builder SetContentTitle(string title)
            {
                this.title = title;
                return this;
            }

            public Builder SetTicker(string tickerText) => this;

            public Builder SetContentText(string text)
            {
                this.text = text;
                return this;
            }

            public Builder SetLargeIcon(Bitmap icon) => this;

            /// <summary>
            /// Only the title and text reach the notification. The content intent, icons, ticker
            /// and auto-cancel setting are dropped here.
            /// </summary>
            public Notification Build() => new Notification(title, text);
        }
    }
}
