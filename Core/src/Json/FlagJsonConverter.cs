using System;
using Newtonsoft.Json;

namespace Core.Json
{
    /// <summary>
    /// The server's 0/1 flag: 1 reads as true, anything else as false; true is written as 1.
    /// </summary>
    public class FlagJsonConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType) => objectType == typeof(bool);

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.Value is bool flag)
            {
                return flag;
            }

            return Convert.ToString(reader.Value) == "1";
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            writer.WriteValue((bool)value ? 1 : 0);
        }
    }
}
