/*
 * Support page URLs, each built once when the class is first used, from the torritia or contents
 * base URL, most with app_id in the query.
 */
using System;

namespace Domain.Config.Support
{
    public static class SupportConfig
    {
        /// <summary>
        /// Paths without a leading slash resolve relative to TorritiaUrl's path, replacing only its
        /// last segment; Resolver.AppConfig must have its environment set before this class is
        /// touched.
        /// </summary>
        public static readonly Uri ContactUrl = new Uri(Resolver.AppConfig.TorritiaUrl, string.Format("contact/showTopContact?app_id={0}", Resolver.AppConfig.AppId));
        public static readonly string ContactCallbackJS = "UiNativeCooperation.openContactWindow";
        /// <summary>
        /// Unlike the other pages, the transfer page sits under the torritia request path.
        /// </summary>
        public static readonly Uri TransferUrl = new Uri(Resolver.AppConfig.TorritiaUrl, string.Format("{0}/transferTop?app_id={1}", Resolver.AppConfig.TorritiaWebRequestPath, Resolver.AppConfig.AppId));
        public static readonly Uri DeviceUrl = new Uri(Resolver.AppConfig.TorritiaUrl, string.Format("agreement/listDeviceAvailable?app_id={0}", Resolver.AppConfig.AppId));
        public static readonly Uri AgreementUrl = new Uri(Resolver.AppConfig.TorritiaUrl, string.Format("agreement/showRules?app_id={0}", Resolver.AppConfig.AppId));
        public static readonly Uri LicenseUrl = new Uri(Resolver.AppConfig.TorritiaUrl, string.Format("agreement/showCommercialTransaction?app_id={0}", Resolver.AppConfig.AppId));
        public static readonly Uri PrivacyUrl = new Uri(Resolver.AppConfig.TorritiaUrl, string.Format("agreement/showPrivacyPolicy?app_id={0}", Resolver.AppConfig.AppId));
        public static readonly Uri HistoryUrl = new Uri(Resolver.AppConfig.TorritiaUrl, string.Format("payment/showHistoryCoin?app_id={0}", Resolver.AppConfig.AppId));
        /// <summary>
        /// The leading slash makes the help page resolve from the root of ContentsUrl's host,
        /// ignoring any base path.
        /// </summary>
        public static readonly Uri HowToPlayUrl = new Uri(Resolver.AppConfig.ContentsUrl, "/page/help");
    }
}
