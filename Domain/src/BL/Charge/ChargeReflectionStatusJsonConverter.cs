/*
 * Read-only Newtonsoft converter that turns a JSON number into a ChargeReflectionStatus, replacing
 * any number the enum does not define with 9999; CanWrite is false, so it is never used for
 * writing.
 */
using System;
using Newtonsoft.Json;

namespace Domain.BL.Charge
{
    internal class ChargeReflectionStatusJsonConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(int);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // Convert.ToInt32 also accepts a numeric string such as "3", and a JSON null becomes
            // 0.
            var number = Convert.ToInt32(reader.Value);
            // For example, a value like 42 that the enum does not define is returned as 9999, not
            // as an undefined enum value.
            return (ChargeReflectionStatus) (Enum.IsDefined(typeof(ChargeReflectionStatus), number) ? number : 9999);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

        public override bool CanWrite => false;
    }
}
