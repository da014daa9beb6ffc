/*
 * JSON model of a footer image: a file name and an update stamp, both empty when absent.
 */
using Newtonsoft.Json;

namespace Domain.BL.Footer
{
    public class ButtonImage
    {
        [JsonProperty("file_name")]
        public string ImageFileName { get; set; } = string.Empty;

        [JsonProperty("update_at")]
        public string LastModify { get; set; } = string.Empty;
    }
}
