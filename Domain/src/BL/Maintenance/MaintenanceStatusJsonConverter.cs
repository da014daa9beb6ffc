/*
 * Reads the maintenance status number as a MaintenanceStatus and falls back to 0 for values the
 * enum does not define, so 99 becomes (MaintenanceStatus)0. Writing is disabled through CanWrite.
 */
namespace Domain.BL.Maintenance
{
    using System;
    using Newtonsoft.Json;

    class MaintenanceStatusJsonConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType) => objectType == typeof(int);

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // Convert.ToInt32 also accepts a numeric string such as "2", and a JSON null becomes
            // 0.
            var status = Convert.ToInt32(reader.Value);
            return (MaintenanceStatus)(Enum.IsDefined(typeof(MaintenanceStatus), status) ? status : 0);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) => throw new NotSupportedException();

        public override bool CanWrite => false;
    }
}
