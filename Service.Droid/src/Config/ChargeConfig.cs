using System;
using System.Collections.Generic;
using Domain;
using Domain.Config.Charge;

namespace Service.Droid.Config
{
    /// <summary>
    /// Charge URLs and the store product of each list id of the charge page.
    /// </summary>
    public class ChargeConfig : ChargeConfigBase<ChargeConfig>
    {
        /// <summary>
        /// The store's public key of the app (base64 X.509), against which purchases are verified.
        /// </summary>
        public const string BillingPublicKey = "YOUR_BILLING_PUBLIC_KEY";

        public override string RequestUrlString => "http://torritia/charge/chargeRequest";

        public override Uri ChargeStartResponseUrl => new Uri(Resolver.AppConfig.TorritiaUrl, $"{Resolver.AppConfig.TorritiaWebRequestPath}/chargeStartResponse");

        public override Dictionary<string, string> ProductIdMap { get; } = new Dictionary<string, string>
        {
            ["1"] = $"{AppSettings.ProductId}.item001",
            ["2"] = $"{AppSettings.ProductId}.item002",
            ["3"] = $"{AppSettings.ProductId}.item003",
        };
    }
}
