/*
 * Json.NET converter between Uri and its absolute URL string; null or empty text reads as a null
 * Uri.
 */
using System;
using Newtonsoft.Json;

namespace Core.Json
{
    /// <summary>
    /// An absolute URL string; an empty one becomes null.
    /// </summary>
    public class UriJsonConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType) => objectType == typeof(Uri);

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var url = Convert.ToString(reader.Value);
            // A relative or malformed string throws UriFormatException here.
            return string.IsNullOrEmpty(url) ? null : new Uri(url);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // A null Uri is written as a JSON null.
            writer.WriteValue(((Uri)value)?.AbsoluteUri);
        }
    }
}
