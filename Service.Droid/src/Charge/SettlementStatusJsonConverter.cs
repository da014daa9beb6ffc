/*
 * Write-only Json.NET converter that writes a ChargeRequestStatus as the integer of its settlement
 * status instead of its own enum value.
 */
using System;
using Newtonsoft.Json;
using Domain.BL.Charge;

namespace Service.Droid.Charge
{
    internal class SettlementStatusJsonConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(ChargeRequestStatus);
        }

        /// <summary>
        /// CanRead is false, so the serializer does not call this method, and reading the value
        /// back is not supported.
        /// </summary>
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var chargeRequestStatus = (ChargeRequestStatus) value;
            writer.WriteValue((int) chargeRequestStatus.ConvertToSettlementStatus());
        }

        public override bool CanRead
        {
            get { return false; }
        }
    }
}
