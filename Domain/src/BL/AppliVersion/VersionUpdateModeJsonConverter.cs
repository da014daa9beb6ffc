/*
 * JSON converter that reads the update mode as a string of digits and hands the number to
 * VersionUpdateModeFactory.
 */
using System;
using Newtonsoft.Json;

namespace Domain.BL.AppliVersion
{
    /// <summary>
    /// バージョン更新モードの解析クラス
    /// </summary>
    class VersionUpdateModeJsonConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(int);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            int modeNum;

            // For example "2" gives Manual, "7" gives NoUpdate through the factory, and text that
            // is not a number, such as "abc", gives NoUpdate here.
            if (int.TryParse((string)reader.Value, out modeNum))
            {
                return VersionUpdateModeFactory.Create(modeNum);
            }

            return VersionUpdateMode.NoUpdate;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

        public override bool CanWrite { get { return false; } }
    }
}
