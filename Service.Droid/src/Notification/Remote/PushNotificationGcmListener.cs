/*
 * Receives GCM push messages and shows each one as a notification. Nothing is shown when the
 * extras are missing or empty, or when the user has turned notifications off. Otherwise the
 * "message" extra is shown under the configured title.
 */
using System;
using Android.App;
using Android.Gms.Gcm;
using Android.Util;
using Domain;
using Domain.BL.Error;

namespace Service.Droid.Notification.Remote
{
    [Service(Exported = false), IntentFilter(new[] { "com.google.android.c2dm.intent.RECEIVE", "com.google.android.c2dm.intent.REGISTRATION" })]
    public class PushNotificationGcmListener : GcmListenerService
    {
        public override async void OnMessageReceived(string from, Android.OS.Bundle extras)
        {
            if (extras == null || extras.IsEmpty)
            {
                return;
            }
            if (!GameRegistry.UserOption.IsPermitNotification)
            {
                return;
            }
            try
            {
                // Because the method is async void, failures from Notify are caught here and sent
                // to ErrorHandler.
                await
                    Notifier.Notify(
                        NotificationConfig.Title,
                        extras.GetString("message"),
                        NotificationConfig.RemoteNotifyId);
            }
            catch (Exception e)
            {
                ErrorHandler.Handle(e);
            }
        }
    }
}
