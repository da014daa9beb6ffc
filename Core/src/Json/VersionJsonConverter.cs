/*
 * Json.NET converter between Version and its dotted text.
 */
using System;
using Newtonsoft.Json;

namespace Core.Json
{
    /// <summary>
    /// A version string such as "2.9"; an unreadable one becomes null.
    /// </summary>
    public class VersionJsonConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType) => objectType == typeof(Version);

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // TryParse needs at least major and minor parts. '2.9' gives 2.9, while '2', 'abc' or
            // a null token give null instead of throwing.
            return Version.TryParse(Convert.ToString(reader.Value), out var version) ? version : null;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // 2.9 is written back as '2.9', and null as JSON null.
            writer.WriteValue(value?.ToString());
        }
    }
}
