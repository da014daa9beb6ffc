/*
 * Network error alert with a single button labelled retry. System.Environment.NewLine supplies the
 * line break.
 */
namespace Domain.Config.Message
{
    public class CommunicationErrorMessage : IAlertMessage
    {
        public string Title { get { return "通信エラー"; } }

        public string Message { get { return string.Format("通信エラーが発生しました。{0}電波のいいところで再度お試しください。", System.Environment.NewLine); } }

        public string Accept { get { return "リトライ"; } }
    }
}
