/*
 * Same text as AppForceUpdateMessage, but built as a confirm message. Its Cancel, labelled Later,
 * lets the user skip the update.
 */
namespace Domain.Config.Message
{
    /// <summary>
    /// AppVersionUpdate用のアプリアップデートダイアログ設定クラス。
    /// </summary>
    public class AppUpdateMessage : IConfirmMessage
    {
        public string Title { get { return "アップデートがあります。"; } }

        public string Message { get { return string.Format("{0}が新しくなりました。アップデートしてください。", AppSettings.AppFullTitle); } }

        public string Accept { get { return "アップデート"; } }
        public string Cancel { get { return "後で"; } }
    }
}
