/*
 * Session-check result. IsMember defaults to true, so it stays true when member_status is absent;
 * CreateActive builds the same state without a request.
 */
namespace Domain.BL.Member
{
    using Newtonsoft.Json;

    using Core.Json;

    public class MemberStatus
    {
        [JsonProperty("member_status")]
        [JsonConverter(typeof(FlagJsonConverter))]
        public bool IsMember { get; set; } = true;

        public static MemberStatus CreateActive() => new MemberStatus { IsMember = true };
    }
}
