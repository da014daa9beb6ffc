/*
 * Base IAdjustTokenConfig. It fixes the request parameter key names and AppToken as get-only
 * auto-property values. Each subclass must supply the install, wake-up and purchase event tokens
 * and the product token map.
 */
using System.Collections.Generic;
using Domain.BL.Ad;

namespace Domain.Config.Ad
{
    public abstract class AdjustTokenConfig : IAdjustTokenConfig
    {
        public string ParameterVidKey { get; } = "VID";
        public string ParameterPlatformIdKey { get; } = "platform_id";
        public string ParameterContentsIdKey { get; } = "contents_id";
        public string ParameterSnsIdKey { get; } = "sns_id";
        public string ParameterTokenKey { get; } = "token";

        public string AppToken { get; } = "YOUR_ADJUST_APP_TOKEN";

        public abstract string InstallToken { get; }
        public abstract string WakeUpToken { get; }
        public abstract string FirstPurchaseToken { get; }
        public abstract string PurchaseToken { get; }

        /// <summary>
        /// String-keyed map from a product key to its AdProductInfo, the same type that
        /// IAdjustProvider.TrackEvent accepts.
        /// </summary>
        public abstract IDictionary<string, AdProductInfo> ProductTokenDictionary { get; }
    }
}
