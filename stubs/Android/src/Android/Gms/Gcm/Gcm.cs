// Stand-in for Google Play services' GCM client (Android.Gms.Gcm): the registration token is made on
// the device once and kept in its data folder; the device delivers messages to the listener service.
using System;
using Android.Content;
using Android.OS;

namespace Android.Gms.Gcm
{
    public class GoogleCloudMessaging : Java.Lang.Object
    {
        public static GoogleCloudMessaging GetInstance(Context context) => new GoogleCloudMessaging();

        public string Register(params string[] senderIds) => StandIn.Kept("gcm_token", () => Guid.NewGuid().ToString("N"));
    }

    public abstract class GcmListenerService : Java.Lang.Object
    {
        public virtual void OnMessageReceived(string from, Bundle data)
        {
        }
    }
}
