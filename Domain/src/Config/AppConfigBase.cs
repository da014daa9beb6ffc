/*
 * Shared base for app configuration: platform-specific values are left abstract, while the app ID
 * and environment URLs come from an EnvironmentResolver.
 */
using System;
using Domain.BL.Ad;
using Domain.Config.Charge;
using Domain.Config.ExecutionEnvironment;

namespace Domain.Config
{
    public abstract class AppConfigBase<T> : IAppConfig where T : class, IAppConfig, new()
    {
        public abstract string OsPlatFormIdentifier { get; }

        /// <summary>
        /// WebApiリクエストのリクエストパス
        /// </summary>
        public abstract string TorritiaWebRequestPath { get; }
        public abstract string OsPlatFormStore { get; }

        public abstract string PlatFormIdJa { get; }

        public abstract string PlatFormIdEn { get; }

        public abstract string OsXamarinInsightsAPIKey { get; }

        private EnvironmentResolver environmentResolver;

        /// <summary>
        /// Must run before AppId, ContentsUrl, ResourceDownloadUrl, ServiceCheckUrl, TorritiaUrl or
        /// ResolveTopUrl is used, since they all read environmentResolver.
        /// </summary>
        public void InitializeEnvironment(ExecutionEnvironment.Environment environment)
        {
            environmentResolver = new EnvironmentResolver(environment);
        }

        public string AppId
        {
            get { return environmentResolver.AppId; }
        }

        /// <summary>
        /// コンテンツのUrl
        /// </summary>
        public Uri ContentsUrl { get { return environmentResolver.ContentsUrl; } }

        /// <summary>
        /// Base size of the contents view in pixels, 320 by 488.
        /// </summary>
        public int ContentsViewBaseWidthPixel { get; } = 320;

        public int ContentsViewBaseHeightPixel { get; } = 488;

        /// <summary>
        /// リソースのダウンロードURL
        /// </summary>
        public Uri ResourceDownloadUrl { get { return environmentResolver.ResourceDownloadUrl; } }

        /// <summary>
        /// 選択肢なしのトップページURL解決
        /// </summary>
        public Uri ResolveTopUrl(Uri defaultUrl)
        {
            return environmentResolver.ResolveTopUrl(defaultUrl);
        }

        /// <summary>
        /// サービス情報サーバーのドメイン
        /// </summary>
        public Uri ServiceCheckUrl { get { return environmentResolver.ServiceCheckUrl; } }

        public abstract string ServiceCheckRegType { get; }

        /// <summary>
        /// Advertising measurement is always on for every platform config.
        /// </summary>
        public bool EnableAdvertisingMeasurement { get { return true; } }

        public Uri TorritiaUrl { get { return environmentResolver.TorritiaUrl; } }

        /// <summary>
        /// PlatFormId always returns the Japanese platform ID.
        /// </summary>
        public string PlatFormId { get { return PlatFormIdJa; } }

        /// <summary>
        /// Each closed type AppConfigBase&lt;T&gt; gets its own single T, created when that type is
        /// initialized; InitializeEnvironment still has to be called on it.
        /// </summary>
        public static readonly IAppConfig Instance = new T();


    }
}
