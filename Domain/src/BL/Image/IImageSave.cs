/*
 * Platform contract for writing raw image bytes to device storage.
 */
namespace Domain.BL.Image
{
    public interface IImageSave
    {
        void SaveImageToStorage(byte[] image);
    }
}
