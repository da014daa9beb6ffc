/*
 * Registers a push device token for the player's SNS id with a GET to nativeapp/set_device_token,
 * and reports whether the JSON reply's result equals 1.
 */
namespace Domain.BL.Notification.Remote
{
    using Core.Extensions;
    using Core.Net;
    using Domain.BL.Api.Contents;
    using System.Threading.Tasks;

    using Newtonsoft.Json.Linq;

    public class DeviceTokenRepository
    {
        public async Task<bool> Register(string token)
        {
            if (token.IsNullOrWhiteSpace()) return false;
            // GameRegistry.Player is read directly, so callers check for a null player first, as
            // NeedsRegisterToken does.
            if (GameRegistry.Player.SnsId.IsNullOrWhiteSpace()) return false;

            var condition = ContentsHttpConditionFactory.Create("nativeapp/set_device_token");
            condition.Parameters.Add("device_token_id", token)
                .Add("sns_id", GameRegistry.Player.SnsId);

            var client = new HttpClientProvider(condition);
            var responseString = await client.Get().RequestAsStringAsync();
            var result = JObject.Parse(responseString)["result"];
            // A reply without result makes this cast throw, and the exception propagates to the
            // caller.
            return (int)result == 1;
        }
    }
}
