/*
 * Shows, schedules and cancels local notifications keyed by an integer id. The immediate Show
 * defaults the id to 0, so every notification shown without an id shares id 0, and a single
 * Cancel(0) targets all of them. Give each notification a distinct id so it can be cancelled on
 * its own.
 */
using System;

namespace Domain.BL.Notification.Local
{
    public interface ILocalNotification
    {
        /// <summary>
        /// 今すぐ通知を表示する
        /// </summary>
        /// <param name="title">通知のタイトル</param>
        /// <param name="body">通知の本文</param>
        /// <param name="id">通知ごとにユニーク識別するID</param>
        void Show(string title, string body, int id = 0);
        
        /// <summary>
        /// テスト通知などの時間指定配信用
        /// </summary>
        /// <param name="title">通知のタイトル</param>
        /// <param name="body">通知の本文</param>
        /// <param name="id">通知ごとにユニーク識別するID</param>
        /// <param name="notifyTime">通知する時間</param>
        void Show(string title, string body, int id, DateTime notifyTime);

        /// <summary>
        /// Notifyをキャンセルする
        /// </summary>
        /// <param name="id">通知ごとにユニーク識別するID</param>
        void Cancel(int id);
    }
}
