/*
 * Builds GameHttpCondition objects for the contents server from paths resolved against
 * ContentsUrl.
 */
using System;
using Core.Net;

namespace Domain.BL.Api.Contents
{
    /// <summary>
    /// リクエストURLを組み立て。
    /// </summary>
    static class ContentsHttpConditionFactory
    {
        /// <summary>
        /// ベースURL。接続切り替えのため残しておく。
        /// </summary>
        private static readonly Uri baseUri = Resolver.AppConfig.ContentsUrl;

        static Uri BuildUri(string relativeUrl)
        {
            // Standard Uri resolution applies: a leading slash, as in "/nativeapp/regist_ad_id",
            // replaces the whole path of the base URL.
            return new Uri(baseUri, string.Format("{0}", relativeUrl));
        }

        public static GameHttpCondition Create(string relativeUrl)
        {
            return new GameHttpCondition(BuildUri(relativeUrl), null);
        }
    }
}
