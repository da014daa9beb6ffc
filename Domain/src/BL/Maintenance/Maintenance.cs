/*
 * Maintenance-check result: only the All status counts as maintenance, and
 * MaintenanceStatusJsonConverter maps the status number.
 */
namespace Domain.BL.Maintenance
{

    using Newtonsoft.Json;

    public class Maintenance
    {
        [JsonConverter(typeof(MaintenanceStatusJsonConverter))]
        [JsonProperty("status")]
        public MaintenanceStatus Status { get; set; }

        public bool IsMaintenance => Status == MaintenanceStatus.All;
    }
}
