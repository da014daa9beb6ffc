/*
 * Contract for ad-tracking configuration: the names of parameters attached to events, the app
 * token, event tokens for install, wake-up and purchases, and a string-keyed AdProductInfo map.
 */
using System.Collections.Generic;
using Domain.BL.Ad;

namespace Domain.Config.Ad
{
    public interface IAdjustTokenConfig
    {
        string ParameterVidKey { get; }
        string ParameterPlatformIdKey { get; }
        string ParameterContentsIdKey { get; }
        string ParameterSnsIdKey { get; }
        string ParameterTokenKey { get; }
        
        string AppToken { get; }

        string InstallToken { get; }
        string WakeUpToken { get; }
        string FirstPurchaseToken { get; }
        string PurchaseToken { get; }

        IDictionary<string, AdProductInfo> ProductTokenDictionary { get; }
    }
}
