/*
 * JSON reply to the start notification, holding the SNS id and a log flag string.
 */
using Newtonsoft.Json;

namespace Domain.BL.Torritia
{
    public class LaunchingResult
    {
        [JsonProperty("sns_id")]
        public string SnsId { get; set; }
        [JsonProperty("log_flag")]
        public string LogFlag { get; set; }
    }
}
