/*
 * Registers the player's ad identifier with the contents server once per install. Register returns
 * early without an app start time, SnsId or accd, or when the stored AdProperty is already
 * Completed, and only a result of Success marks it Completed and saves it.
 */
using System.Threading.Tasks;
using Core.Extensions;
using Domain.BL.Preference;
using Domain.BL.Api;
using Domain.BL.Api.Contents;
using Core.Net;
using System.Net;
using Newtonsoft.Json.Linq;

namespace Domain.BL.Ad
{
    public class AdRepository
    {
        /// <summary>
        /// 登録成功を表す結果コード
        /// </summary>
        public const int Success = 1;

        /// <summary>
        /// 広告者適正利益計測用情報の登録
        /// </summary>
        public async Task Register()
        {
            // 初回起動の時間が取得できていなかったら終了
            if (GameRegistry.Player.AppStartTime == string.Empty)
            {
                return;
            }

            // snsIdを持っていなかったら終了
            if (GameRegistry.Player.SnsId.IsNullOrWhiteSpace())
            {
                return;
            }

            GameHttpCondition condition = ContentsHttpConditionFactory.Create("/nativeapp/regist_ad_id");

            // The AdProperty is cached in a static field, so it is read from the store at most
            // once per process and shared by every instance.
            if (adProperty == null)
            {
                adProperty = await PreferenceIO.Instance.ResolveOrNewIfNotExist<AdProperty>();
            }

            if (adProperty.Completed)
            {
                return;
            }

            if (Resolver.VLinkService.VLinkAccd().IsNullOrWhiteSpace())
            {
                return;
            }

            condition.Parameters.Add("sns_id", GameRegistry.Player.SnsId);
            condition.Parameters.Add("accd", Resolver.VLinkService.VLinkAccd());
            condition.Parameters.Add("terminal_key", Resolver.VLinkService.GetVIDForTerminalKey(VidType.UniqueId));
            // The start time is URL-encoded here before being added.
            condition.Parameters.Add("install_date", WebUtility.UrlEncode(GameRegistry.Player.AppStartTime));
            var client = new HttpClientProvider(condition);

            string resultString = await client.Get().RequestAsStringAsync();

            JObject result = JObject.Parse(resultString);
            // Any other result leaves Completed false, so the next Register call sends the request
            // again.
            if (result.SelectToken("result").Value<int>() == Success)
            {
                adProperty.Completed = true;
                await adProperty.SaveAsync();
            }
        }

        public static AdProperty adProperty = null;

    }
}
