/*
 * Starts push device token registration on the platform.
 */
namespace Domain.BL.Notification.Remote
{
    public interface IDeviceTokenService
    {
        void Register();
    }
}
