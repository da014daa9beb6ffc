/*
 * Opens the app's store page on the device platform.
 */
namespace Domain.BL.Store
{
    public interface ILaunchStore
    {
        void OpenStore();
    }
}
