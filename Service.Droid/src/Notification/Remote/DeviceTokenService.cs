using System.Threading.Tasks;
using Android.App;
using Android.Gms.Gcm;
using Domain;
using Domain.BL.Notification.Remote;

namespace Service.Droid.Notification.Remote
{
    internal class DeviceTokenService : IDeviceTokenService
    {
        public void Register()
        {
            // Skips the network registration when no new token is needed.
            if (!DeviceTokenRegistrationService.NeedsRegisterToken())
            {
                return;
            }

            // Register blocks on the network, so it runs off the caller's thread; the caller does
            // not await it and exceptions go to the error handler.
            ActionExecutor.ExecuteTask(() => Task.Run(async () =>
            {
                var token = GoogleCloudMessaging.GetInstance(Application.Context).Register(NotificationConfig.SenderId);
                await new DeviceTokenRegistrationService().Register(token);
            }));
        }
    }
}
