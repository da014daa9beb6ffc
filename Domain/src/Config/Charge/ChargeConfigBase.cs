/*
 * Base for charge configuration: the subclass supplies the request URL, start response URL and
 * product map, and the constructor fills the shared URLs.
 */
using System;
using System.Collections.Generic;

namespace Domain.Config.Charge
{
    public abstract class ChargeConfigBase<T> : IChargeConfig where T : class, IChargeConfig, new()
    {
        public abstract string RequestUrlString { get; }

        public abstract Uri ChargeStartResponseUrl { get; }

        public string ResponseErrorUrlString { get; }

        public HashSet<Uri> RetryUrlStringList { get; }

        public Uri CancelOrErrorUrl { get; }

        public abstract Dictionary<string, string> ProductIdMap { get; }

        public static readonly IChargeConfig Instance = new T();

        protected ChargeConfigBase()
        {
            ResponseErrorUrlString = "http://torritia/charge/chargeResponseError";
            // The HashSet keeps a single entry if the mypage URL and the top URL are equal.
            RetryUrlStringList = new HashSet<Uri>
            {
                new Uri(Resolver.AppConfig.ContentsUrl, "mypage/top"),
                GameRegistry.Setting.TopUrl
            };
            // SnsId and app ID are fixed into the query at construction, and Instance is built at
            // type initialization, so both must already be set.
            CancelOrErrorUrl = new Uri(Resolver.AppConfig.TorritiaUrl, string.Format("payment/confirm_charge_age?app_id={0}&sns_id={1}", Resolver.AppConfig.AppId, GameRegistry.Player.SnsId));
        }
    }
}
