/*
 * Shows and clears Android notifications. Notifier.Notify builds a notification that opens the
 * app's launch activity, posts it under the caller's id, and then passes the message to
 * Resolver.NotificationField. NotificationField clears shown notifications and local alarms and
 * reports whether the OS lets the app post notifications.
 */
using Android.App;
using Android.Support.V4.App;
using System;
using Domain;
using Domain.BL.Notification;
using Domain.BL.Notification.Remote;
using Core.Extensions;
using System.Threading.Tasks;

namespace Service.Droid.Notification
{
    class NotificationField : INotificationField
    {
        public NotificationField() {}

		public Action<string> AlertNotification { get; set; }

        public void DeletionPushNotificationField()
        {
            var context = global::Xamarin.Forms.Forms.Context;
            var manager = context.GetSystemService(global::Android.Content.Context.NotificationService) as Android.App.NotificationManager;
            // Removes every notification this app is showing, whether it came from a remote or a
            // local source.
            manager.CancelAll();
        }

		/// <summary>
		/// Cancels the local notification alarms set since the app started and every shown
		/// notification.
		/// </summary>
		public void DeleteAll()
		{
			LocalNotification.CancelAll();
			DeletionPushNotificationField();
		}

		public bool OsNotificationPermission()
		{
			var manager = Application.Context.GetSystemService(global::Android.Content.Context.NotificationService) as NotificationManager;
			// Reflects the system setting for this app, which is separate from the in-app
			// preference checked in Notify.
			return manager.AreNotificationsEnabled();
		}
    }

	static class Notifier
	{
		public static async Task Notify(string title, string message, int id)
		{
			var preferences = await GameRegistry.GetNotificationPreferencesAsync();
			// Missing preferences count as allowed; only an explicit EnabledRemote of false stops
			// the notification, including for local ones.
			if (preferences != null && preferences.EnabledRemote == false)
				return;

			// An empty or whitespace message shows nothing and does not reach the notification
			// field.
			if (message.IsNullOrWhiteSpace())
				return;

			var builder = new NotificationCompat.Builder(Application.Context)
				.SetAutoCancel(true)
				.SetContentIntent(CreatePendingIntent())
				.SetSmallIcon(NotificationConfig.SmallIconResourceId)
				.SetContentTitle(title)
				.SetTicker(string.Format("{0}", "王子様のプロポーズ Eternal Kiss"))
				.SetContentText(message);

			if (NotificationConfig.LargeIcon != null)
				builder.SetLargeIcon(NotificationConfig.LargeIcon);

            var notificationMgr = (NotificationManager) Application.Context.GetSystemService(Android.Content.Context.NotificationService);
			// Posting with an id that is already shown replaces that notification.
			notificationMgr.Notify(id, builder.Build());

			Resolver.NotificationField?.OnAlertNotification(message);
		}

		static PendingIntent CreatePendingIntent()
		{
			var launchIntent = Application.Context
				.PackageManager
				.GetLaunchIntentForPackage(Application.Context.PackageName);

			// Every notification shares this pending intent with its fixed request code; it is not
			// one-shot, so tapping one does not cancel it for the others.
			return PendingIntent.GetActivity(
				Application.Context,
				NotificationConfig.PendingIntentId,
				launchIntent,
				PendingIntentFlags.UpdateCurrent
			);
		}
	}
}
