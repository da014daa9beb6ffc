/*
 * Update alert that offers only an update button and no cancel choice. The text embeds
 * AppSettings.AppFullTitle.
 */
namespace Domain.Config.Message
{
    /// <summary>
    /// AppVersionUpdate用の強制アプリアップデートダイアログ設定クラス。
    /// </summary>
    public class AppForceUpdateMessage : IAlertMessage
    {
        public string Title { get { return "アップデートがあります。"; } }

        public string Message { get { return string.Format("{0}が新しくなりました。アップデートしてください。", AppSettings.AppFullTitle); } }

        public string Accept { get { return "アップデート"; } }
    }
}
