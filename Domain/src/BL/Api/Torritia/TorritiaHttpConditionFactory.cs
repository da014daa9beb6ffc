using Core.Net;
using System;

namespace Domain.BL.Api.Torritia
{
    /// <summary>
    /// Domeinメソッド間引数用のリクエスト条件設定
    /// 各Apiクラスで用い、以下の共通設定とする
    /// 共通設定には必要に応じて↑の共通設定に加える（ApiLib側には影響がないように）
    /// ApiLibのHttpConditionのみで構わないのであれば、Domain.HttpConditionの使用を避ける
    /// </summary>
    /// <remarks>
    /// これはtorritia HTTP APIを実行するための設定をするので、
    /// torritia HTTP APIへのリクエスト参照は、すべてここを参照させる。
    /// (torritia HTTP APIのURI生成をここに集約することが重要であるため)
    /// また、torritia HTTP API 以外の設定を、このクラスでするべきではない。
    /// (他のAPIへコールするのに、altで、このクラスを利用するのではなく、
    /// Apiに応じたPath委譲クラスを作る。ContentsAPIとかね)
    /// </remarks>
    static class TorritiaHttpConditionFactory
    {
        /// <summary>
        /// ベースURL。接続切り替えのため残しておく。
        /// </summary>
        private static readonly Uri baseUri = Resolver.AppConfig.TorritiaUrl;


        /// <summary>
        /// リクエストURLを組み立て。
        /// </summary>
        /// <remarks>
        /// リクエストパスは変更の可能性があるため、個々のメソッド内での定義を避け、定数として定義する。
        /// </remarks>
        private static readonly string requestBasePath = Resolver.AppConfig.TorritiaWebRequestPath;

        /// <summary>
        /// Every torritia path is placed under the configured request base path, for example
        /// base/path/relativeUrl.
        /// </summary>
        static Uri BuildUri(string relativeUrl)
        {
            return new Uri(baseUri, string.Format("{0}/{1}", requestBasePath, relativeUrl));
        }

        /// <summary>
        /// Only the stored login session cookie is set, and no web view cookies are copied.
        /// </summary>
        public static GameHttpCondition Create(string relativeUrl)
        {
            return new GameHttpCondition(BuildUri(relativeUrl), null);
        }

        /// <summary>
        /// Prefers a web view JSG_LOGIN_SESSION cookie when it differs from the stored login id.
        /// </summary>
        public static GameHttpCondition CreateWithTorritiaLoginId(string relativeUrl)
        {
            // Cookies are read for the torritia base URL, not the request URL, so the session
            // cookie is found whatever the path.
            return new GameHttpCondition(BuildUri(relativeUrl), Resolver.WebViewCookieService.GetCookies(Resolver.AppConfig.TorritiaUrl), null);
        }
    }
}
