/*
 * Alert reporting that an error occurred. Its only button carries the cancel label.
 */
namespace Domain.Config.Message
{
    public class ChargeErrorMessage : IAlertMessage
    {
        public string Title { get { return string.Empty; } }

        public string Message { get { return "エラーが発生しました。"; } }
        public string Accept { get { return "キャンセル"; } }
    }
}
