namespace Domain.BL.Image
{
    public interface IImageSave
    {
        void SaveImageToStrage(byte[] image);
    }
}
