/*
 * Builds GameHttpCondition objects for the service-check server, with every path placed under
 * "api/".
 */
using System;
using Core.Net;

namespace Domain.BL.Api.ServiceCheck
{
    static class ServiceCheckHttpConditionFactory
    {
        /// <summary>
        /// ベースURL。接続切り替えのため残しておく。
        /// </summary>
        private static readonly Uri baseUri = Resolver.AppConfig.ServiceCheckUrl;
        static Uri BuildUri(string relativeUrl)
        {
            // Under standard Uri resolution, "api/x" replaces the last segment of the base path
            // unless that path ends with a slash.
            return new Uri(baseUri, string.Format("api/{0}", relativeUrl));
        }

        public static GameHttpCondition Create(string relativeUrl)
        {
            return new GameHttpCondition(BuildUri(relativeUrl), null);
        }
    }
}
