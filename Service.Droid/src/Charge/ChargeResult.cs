/*
 * Maps a server charge result from JSON. Every property is Required.Always, so Newtonsoft throws
 * during deserialization when any of the five keys is absent or null.
 */
namespace Service.Droid.Charge
{
    using System;
    using Core.Json;
    using Newtonsoft.Json;

    internal class ChargeResult
    {
        [JsonProperty("status", Required = Required.Always)]
        public int Status { get; set; }

        [JsonProperty("settlement_status", Required = Required.Always)]
        public int SettlementStatus { get; set; }

        [JsonProperty("settlement_id", Required = Required.Always)]
        public string SettlementId { get; set; }

        [JsonProperty("sns_id", Required = Required.Always)]
        public string SnsId { get; set; }

        [JsonProperty("next_get_url", Required = Required.Always)]
        [IgnoreSerializeProperty]
        public Uri NextUrl { get; set; }
    }
}
