/*
 * Forwards user identity and error reports to Xamarin Insights, and both calls are skipped while
 * Insights is not initialized, so callers need no guard of their own.
 */
using System;
using System.Collections.Generic;
using Xamarin;

namespace Domain.AppliReport
{
    public static class AppliReportService
    {
        /// <summary>
        /// サーバーへのレポート送信ができる状況か
        /// </summary>
        public static bool IsValid
        {
            get { return Insights.IsInitialized; }
        }

        /// <summary>
        /// 各種ログに使用するユーザー情報を登録
        /// </summary>
        public static void RegisterIdentify()
        {
            if (!IsValid)
            {
                return;
            }

            // The player's SnsId becomes the Insights user identifier, with the device VID
            // attached as the only extra trait.
            Insights.Identify(GameRegistry.Player.SnsId,
                new Dictionary<string, string>{
                    // 再利用できないVIDを利用する。
                    // Xamarin Insights にVIDを送信しているため、
                    // 再利用可能なVIDを送信してしまうと
                    // Xamarin Insights 管理サイトにて再利用のSNS IDが
                    // 参照できてしまう。(feature#7959)
                    { "VID", Resolver.Device.VID }
                });
        }

        /// <summary>
        /// エラー情報を送信する。
        /// </summary>
        /// <param name="ex">送信するException</param>
        public static void NotifyError(Exception ex)
        {
            if (!IsValid)
            {
                return;
            }

            // Every reported exception is filed at Warning severity, whatever its cause.
            Insights.Report(ex, Insights.Severity.Warning);
        }
    }
}
