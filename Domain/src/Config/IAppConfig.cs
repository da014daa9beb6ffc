/*
 * App configuration contract. It pairs an environment setter with members that EnvironmentResolver
 * also computes: AppId, the contents, Torritia, resource-download and service-check URLs, and
 * top-URL resolution. It also carries fixed platform identifiers, store and service-check data,
 * and the base pixel size of the contents view.
 */
using Domain.Config.ExecutionEnvironment;
using System;

namespace Domain.Config
{
    /// <summary>
    /// AppConfig接口
    /// </summary>
    public interface IAppConfig
    {
        /// <summary>
        /// 実行環境を設定する
        /// </summary>
        /// <param name="environment">実行環境</param>
        void InitializeEnvironment(ExecutionEnvironment.Environment environment);

        /// <summary>
        /// コンテンツのViewサイズ設定
        /// </summary>
        int ContentsViewBaseWidthPixel { get; }

        /// <summary>
        /// コンテンツのViewサイズ設定
        /// </summary>
        int ContentsViewBaseHeightPixel { get; }

        /// <summary>
        /// App identifier string; EnvironmentResolver assigns a different value for each
        /// environment.
        /// </summary>
        string AppId { get; }

        /// <summary>
        /// Base contents URL. In EnvironmentResolver it is also what ResolveTopUrl returns for
        /// Local and Dev.
        /// </summary>
        Uri ContentsUrl { get; }

        /// <summary>
        /// プラットフォームから受け取ったトップUrlを解決する
        /// </summary>
        Uri ResolveTopUrl(Uri defaultUrl);

        /// <summary>
        /// Equals ContentsUrl in every EnvironmentResolver branch.
        /// </summary>
        Uri ResourceDownloadUrl { get; }
        
        /// <summary>
        /// Maintenance-check endpoint. It is an https URL in every EnvironmentResolver branch.
        /// </summary>
        Uri ServiceCheckUrl { get; }

        /// <summary>
        /// Ad有効化フラグ
        /// </summary>
        bool EnableAdvertisingMeasurement { get; }

        /// <summary>
        /// プラットフォームUri
        /// </summary>
        Uri TorritiaUrl { get; }

        /// <summary>
        /// デバイスの機種OS Android or iOS　それっぽい文字列入れて判定できるように 
        /// </summary>
        string OsPlatFormIdentifier { get; }

        /// <summary>
        /// プラットフォーム リクエストパス
        /// </summary>
        string TorritiaWebRequestPath { get; }

        /// <summary>
        /// StoreURL
        /// </summary>
        string OsPlatFormStore { get; }

        /// <summary>
        /// プラットフォームID
        /// </summary>
        string PlatFormId { get; }

        /// <summary>
        /// プラットフォームID（日本語）
        /// </summary>
        string PlatFormIdJa { get; }

        /// <summary>
        /// プラットフォームID（英語）
        /// </summary>
        string PlatFormIdEn { get; }

        /// <summary>
        /// Xamarin Insights APIキー
        /// </summary>
        string OsXamarinInsightsAPIKey { get; }

        /// <summary>
        /// サービスチェック登録データ
        /// </summary>
        string ServiceCheckRegType { get; }
    }
}
