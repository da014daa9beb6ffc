/*
 * Reads an integer flag as a bool that is true only for 0: 0 gives true, and 1 or any other number
 * gives false. A JSON null converts to 0 and so reads as true. Writing is disabled.
 */
namespace Domain.BL.Member
{
    using System;
    using Newtonsoft.Json;

    class IsMemberJsonConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType) => objectType == typeof(int);

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var status = Convert.ToInt32(reader.Value);
            return status == 0;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) => throw new NotSupportedException();

        public override bool CanWrite => false;
    }
}
