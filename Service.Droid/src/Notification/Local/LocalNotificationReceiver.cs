/*
 * Receives local notification alarms. The intent carries a JSON LocalNotification under
 * LocalNotificationKey, which is deserialized and shown through Notifier when the user option
 * permits notifications. Because OnReceive is async void, every exception is caught and handed to
 * ErrorHandler here.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Core.Extensions;
using Domain;
using Domain.BL.Error;
using Domain.BL.Notification.Remote;
using Newtonsoft.Json;

namespace Service.Droid.Notification.Local
{
    class LocalNotification
    {
        public LocalNotification() { }

		public string Title { get; set; }
		public string Body { get; set; }
		public int Id { get; set; }
    }

    [BroadcastReceiver]
    public class LocalNotificationReceiver : BroadcastReceiver
    {
        public const string LocalNotificationKey = "LocalNotification";

        public LocalNotificationReceiver() { }

        public async override void OnReceive(Context context, Intent intent)
        {
			try
			{
				if (GameRegistry.UserOption.IsPermitNotification == false)
					return;

				var data = intent.GetStringExtra(LocalNotificationKey);
				// Intents without the extra are ignored.
				if (data == null)
					return;

				var notification = JsonConvert.DeserializeObject<LocalNotification>(data);
				await Notifier.Notify(notification.Title, notification.Body, notification.Id);
            }
			catch (Exception e) 
			{
                ErrorHandler.Handle(e);
			}
		}
    }
}
