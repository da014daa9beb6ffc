/*
 * Member-creation result; MemberRepository unescapes TopUrl and fills LoginId from the
 * login-session cookie.
 */
namespace Domain.BL.Member
{
    public class CreateMemberResponse : IPlayData
    {
        public string TopUrl { get; set; }
        public string SnsId { get; set; }
        public string LoginId { get; set; }
    }
}
