/*
 * Json.NET converter that maps FooterButtonActionType to and from its GetName text.
 */
using System;
using System.Linq;
using Core.EnumClass;
using Core.Extensions;
using Newtonsoft.Json;

namespace Core.Json
{
    /// <summary>
    /// A footer "command" name to its action type; an unknown name is None.
    /// </summary>
    public class FooterJsonConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType) => objectType == typeof(FooterButtonActionType);

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var command = Convert.ToString(reader.Value);
            // Matching ignores case. When no name matches, FirstOrDefault yields the enum's zero
            // value.
            return Enum.GetValues(typeof(FooterButtonActionType)).Cast<FooterButtonActionType>()
                .FirstOrDefault(t => string.Equals(t.GetName(), command, StringComparison.OrdinalIgnoreCase));
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // Writes the same GetName text that ReadJson matches, so values round-trip.
            writer.WriteValue(((FooterButtonActionType)value).GetName());
        }
    }
}
