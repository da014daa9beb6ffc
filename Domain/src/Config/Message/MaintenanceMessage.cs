/*
 * Fixed Japanese maintenance alert with an OK button; Message puts Environment.NewLine between its
 * two sentences.
 */
namespace Domain.Config.Message
{
    public class MaintenanceMessage : IAlertMessage
    {
        public string Accept { get { return "OK"; } }

        public string Title { get { return "メンテナンスのお知らせ"; } }

        public string Message { get { return string.Format("只今メンテナンス中です。{0}しばらく時間をおいてから再度お試しください。", System.Environment.NewLine); } }
    }
}
