/*
 * Android values for Domain's AdjustTokenConfig: fixed event token strings and a map from store
 * product id to that product's AdProductInfo.
 */
using System.Collections.Generic;
using Domain;
using Domain.BL.Ad;

namespace Service.Droid.Config
{
    /// <summary>
    /// Adjust event tokens of the Android app.
    /// </summary>
    public class AdjustTokenConfig : Domain.Config.Ad.AdjustTokenConfig
    {
        public override string InstallToken => "install_token";

        public override string WakeUpToken => "wakeup_token";

        public override string FirstPurchaseToken => "first_purchase_token";

        public override string PurchaseToken => "purchase_token";

        /// <summary>
        /// Keys are AppSettings.ProductId plus '.item001' to '.item003', read once when the
        /// instance is built. An id outside these three has no entry.
        /// </summary>
        public override IDictionary<string, AdProductInfo> ProductTokenDictionary { get; } = new Dictionary<string, AdProductInfo>
        {
            [$"{AppSettings.ProductId}.item001"] = new AdProductInfo("item001_token", 120),
            [$"{AppSettings.ProductId}.item002"] = new AdProductInfo("item002_token", 120),
            [$"{AppSettings.ProductId}.item003"] = new AdProductInfo("item003_token", 120),
        };
    }
}
