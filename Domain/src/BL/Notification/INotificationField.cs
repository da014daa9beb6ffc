/*
 * Platform notification controls: removing pushed notifications, clearing all of them, and
 * checking OS permission. AlertNotification is a callback that the platform assigns so that domain
 * code can raise alerts through it.
 */
namespace Domain.BL.Notification
{
    /// <summary>
    ///  iOS側UILocalNotification
    ///  Android側Alertの出し分け処理をここに置きたい = 処理を書くのはドメイン Viewに表示じみた処理書きたく無い
    /// </summary>
    public interface INotificationField
    {
        void DeletionPushNotificationField();

        void DeleteAll();

        /// <summary>
        /// OSレベル通知を許可しているかどうか。
        /// </summary>
        bool OsNotificationPermission();

        /// <summary>
        /// iOSからドメインを呼び出せないので、ドメインからAlertを出したい時はこのハンドラを入れて下さい
        /// </summary>
        /// <value>The alert notification.</value>
        System.Action<string> AlertNotification { get; set; }
    }
}
