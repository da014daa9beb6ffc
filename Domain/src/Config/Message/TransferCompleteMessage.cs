/*
 * Alert confirming that authentication and data transfer succeeded and that the game will resume.
 */
namespace Domain.Config.Message
{
    public class TransferCompleteMessage : IAlertMessage
    {
        public string Title { get { return "認証成功"; } }

        public string Message { get { return "データ引継に成功しました。ゲームを再開します。"; } }

        public string Accept { get { return "OK"; } }
    }
}
