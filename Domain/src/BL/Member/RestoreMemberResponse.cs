/*
 * Restore result. Exists stays false when recovery_status is absent, which makes RestoreAsync
 * throw.
 */
namespace Domain.BL.Member
{
    using Newtonsoft.Json;

    using Core.Json;

    public class RestoreMemberResponse : CreateMemberResponse
    {
        [JsonConverter(typeof(FlagJsonConverter))]
        [JsonProperty("recovery_status")]
        public bool Exists { get; set; }
    }
}
