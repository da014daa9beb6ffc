/*
 * Reports app start using the stored login id and brings the stored identity in line with the
 * reply. When the reply has an SNS id, it reads the JSG_LOGIN_SESSION cookie for this request's
 * path. It saves the SNS id and cookie only when either one differs from what is stored.
 */
using System.Linq;
using System.Threading.Tasks;
using Domain.BL.Api.Torritia;
using Core.Extensions;
using Newtonsoft.Json;

namespace Domain.BL.Torritia
{
    public class LaunchingRepository
    {
        public async Task NotifyAsync()
        {
            var condition = TorritiaHttpConditionFactory.CreateWithTorritiaLoginId("appStartingNotify");
            var client = new TorritiaHttpClient(condition).Get().SetAppliId();

            var result = JsonConvert.DeserializeObject<LaunchingResult>(await client.RequestAsStringAsync());

            // An empty reply deserializes to null and leaves stored data unchanged.
            if (result == null || result.SnsId.IsNullOrWhiteSpace())
                return;

            var loginSessionCookie = client.GetCookies()
                .OfType<System.Net.Cookie>()
                .First(c => c.Name == "JSG_LOGIN_SESSION" && c.Path == condition.Uri.AbsolutePath).Value;

            // Both values must match the stored ones to skip the save; one difference rewrites
            // both.
            if(loginSessionCookie == GameRegistry.Setting.TorritiaLoginId && result.SnsId == GameRegistry.Player.SnsId)
                return;

            GameRegistry.Player.SnsId = result.SnsId;
            GameRegistry.Setting.TorritiaLoginId = loginSessionCookie;
            await GameRegistry.SavePlayDataAsync();
        }
    }
}
