/*
 * Shape deserialized from cookie JSON with Newtonsoft.Json. The JsonProperty attributes map the
 * call_back and sns_id keys to TopUrl and SnsId. LoginId carries no attribute, so default naming
 * applies to it.
 */
using Newtonsoft.Json;

namespace Domain.BL.Member
{
    /// <summary>
    /// CookieからDeserializeする各JsonProperty設定用
    /// ユーザー情報と帰ってきたURLベースなどを格納する
    /// </summary>
    public interface IPlayData
    {
        [JsonProperty("call_back")]
        string TopUrl { get; set; }

        [JsonProperty("sns_id")]
        string SnsId { get; set; }

        string LoginId { get; set; }
    }
}
