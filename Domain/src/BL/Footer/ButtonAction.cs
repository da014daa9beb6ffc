/*
 * JSON model of what a footer button does: a command read through FooterJsonConverter, a URL and a
 * callback script name, the last two empty when absent.
 */
using Core.EnumClass;
using Core.Json;
using Newtonsoft.Json;

namespace Domain.BL.Footer
{
    public class ButtonAction
    {
        [JsonProperty("command")]
        [JsonConverter(typeof(FooterJsonConverter))]
        public FooterButtonActionType ActionType { get; set; }

        [JsonProperty("url")]
        public string Url { get; set; } = string.Empty;

        [JsonProperty("function")]
        public string CallbackScript { get; set; } = string.Empty;
    }
}
