/*
 * Single-button alert asking the user to allow the app's notifications. The title is empty, and
 * the button reads OK.
 */
namespace Domain.Config.Message
{
    /// <summary>
    /// Android用 プッシュ通知の許可を求めるメッセージ
    /// </summary>
    public class AllowNotificationAlertMessage : IAlertMessage
    {
        public string Title { get { return string.Empty; } }

        /// <summary>
        /// メッセージ
        /// </summary>
        public string Message { get { return "本アプリの通知設定を許可してください。"; } }

        public string Accept { get { return "OK"; } }
    }
}
