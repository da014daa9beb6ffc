/*
 * Alert confirming that the image was saved, with an OK button and no title.
 */
namespace Domain.Config.Message
{
    public class ImageSaveMessage : IAlertMessage
    {
        public string Title { get { return string.Empty; } }
        public string Accept { get { return "OK"; } }

        public string Message { get { return "画像の保存が完了しました。"; } }
    }
}
