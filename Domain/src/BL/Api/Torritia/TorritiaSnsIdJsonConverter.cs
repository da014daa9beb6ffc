/*
 * JSON converter for SNS IDs that reads any value as text and turns "0" into null, so a zero ID
 * reads as no ID.
 */
using System;
using Newtonsoft.Json;

namespace Domain.BL.Api.Torritia
{
    /// <summary>
    /// SNS IDの解析クラス
    /// </summary>
    class TorritiaSnsIdJsonConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(string);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // Convert.ToString makes a numeric 0 and a string "0" both become "0".
            var id = Convert.ToString(reader.Value);
            if (id == "0")
            {
                return null;
            }
            return id;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// CanWrite false lets the serializer write without calling WriteJson.
        /// </summary>
        public override bool CanWrite { get { return false; } }
    }
}
