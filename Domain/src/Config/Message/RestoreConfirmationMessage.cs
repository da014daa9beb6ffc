/*
 * YES/NO confirmation before data restoration, asking whether it is fine to proceed.
 */
namespace Domain.Config.Message
{
    public class RestoreConfirmationMessage : IConfirmMessage
    {
        public string Title { get { return string.Empty; } }

        public string Message { get { return string.Format("データを復旧します。{0}よろしいですか？", System.Environment.NewLine); } }

        public string Accept { get { return "YES"; } }
        public string Cancel { get { return "NO"; } }
    }
}
