/*
 * JSON model of a charge result: "result" is read through the status converter and "call_back" as
 * a Uri, and both keys must be present and non-null or deserialization throws.
 */
using System;
using Core.Json;
using Newtonsoft.Json;

namespace Domain.BL.Charge
{
    public class ChargeReflection
    {
        [JsonProperty("result", Required = Required.Always)]
        [JsonConverter(typeof(ChargeReflectionStatusJsonConverter))]
        public ChargeReflectionStatus Status { get; set; }

        [JsonProperty("call_back", Required = Required.Always)]
        [JsonConverter(typeof(UriJsonConverter))]
        public Uri CallbackUrl { get; set; }

        /// <summary>
        /// Accepts the same two statuses as IsConsumable.
        /// </summary>
        public bool IsSuccessful => Status == ChargeReflectionStatus.Success || Status == ChargeReflectionStatus.Granted;
    }
}
