/*
 * Error reply for a charge reflection, with a status and the charge ID from u_charge_info_id.
 */
using Newtonsoft.Json;
using System;

namespace Domain.BL.Charge
{
    public class ChargeReflectionPaymentErrorStatusJsonConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(int);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // Convert.ToInt32 accepts a JSON number or a numeric string.
            var statusNumber = Convert.ToInt32(reader.Value);
            // Numbers the enum defines are kept; any other number becomes the enum value 9999, so
            // all unknown statuses share one value.
            return (ChargeReflectionPaymentErrorStatus)(Enum.IsDefined(typeof(ChargeReflectionPaymentErrorStatus), statusNumber) ? statusNumber : 9999);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// CanWrite false keeps WriteJson from being called, making this a read-only converter.
        /// </summary>
        public override bool CanWrite { get { return false; } }
    }

    public class ChargeReflectionPaymentError
    {
        [JsonConverter(typeof(ChargeReflectionPaymentErrorStatusJsonConverter))]
        [JsonProperty("status")]
        public ChargeReflectionPaymentErrorStatus Status { get; set; }

        /// <summary>
        /// ChargeId.
        /// </summary>
        [JsonProperty("u_charge_info_id")]
        public string ChargeId { get; set; }
    }
}
