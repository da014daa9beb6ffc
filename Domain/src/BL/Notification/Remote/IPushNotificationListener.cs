/*
 * Receives push lifecycle callbacks from the platform: incoming messages while the app runs, token
 * issue or removal, and errors. It also decides whether the app shows its own notification.
 * PushNotificationKey gathers the string keys that push handling code shares.
 */
using System.Collections.Generic;

namespace Domain.BL.Notification.Remote
{
    public interface IPushNotificationListener
    {
        /// <summary>
        /// Notifyを表示するとき呼ばれる=アプリ稼働中
        /// </summary>
        /// <param name="Parameters">Parameters.</param>
        void OnMessage(IDictionary<string, object> Parameters);
        
        /// <summary>
        /// デバイストークン画発行されたとき
        /// </summary>
        /// <param name="Token">Token.</param>
        void OnRegistered(string Token);

        /// <summary>
        /// デバイストークン非発行対応
        /// </summary>
        void OnUnregistered();

        /// <summary>
        /// エラー実処理側で何かやったりする
        /// </summary>
        /// <param name="message">Description of the error</param>
        void OnError(string message);

        /// <summary>
        /// Android => フォアグラウンド判定で独自Notify出す
        /// iOS    => 実装に沿っておけばバックグラウンド判定で独自Notify出る
        /// </summary>
        bool ShouldShowNotification();
    }

    /// <summary>
    /// Every key is a const, so its literal value is compiled into callers. Changing a value breaks
    /// matches against data that still uses the old string.
    /// </summary>
    public static class PushNotificationKey
    {
        public const string Type     = "type";
        public const string Error    = "error";
        public const string Title    = "title";
        public const string Text     = "text";
        public const string Subtitle = "subtitle";
        public const string Message  = "message";
        public const string Silent   = "silent";
        public const string Token    = "token";
        public const string AppVersion = "appVersion";
        /// <summary>
        /// Key whose value is a back-off duration in milliseconds.
        /// </summary>
        public const string BackOffMilliseconds = "backoff_ms";
        /// <summary>
        /// Unlike the other members, this reads as an error value to compare against rather than a
        /// field name.
        /// </summary>
        public const string ErrorServiceNotAvailable = "SERVICE_NOT_AVAILABLE";
        public const string Tag = "tag";
        public const string Id = "id";
        public const string RegistrationComplete = "registrationComplete";
    }
}
