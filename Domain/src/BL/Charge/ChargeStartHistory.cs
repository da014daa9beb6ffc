/*
 * Records the start of a charge with the torritia charge_start_history endpoint.
 */
using System.Collections.Generic;
using Core.Net;
using Domain.BL.Api;
using Domain.BL.Api.Torritia;
using Newtonsoft.Json;

namespace Domain.BL.Charge
{
    public class ChargeStartHistory
    {
        public async System.Threading.Tasks.Task sendPostChargeStartHistory( ChargeRequest request)
        {
            GameHttpCondition condition = TorritiaHttpConditionFactory.Create("charge_start_history");
            // The WebView's cookies for this URL are attached to the request.
            condition.SetContentsCookie();
            var bodyDic = new Dictionary<string, string>();
            bodyDic.Add("u_charge_info_id", request.ChargeId);
            bodyDic.Add("sns_id", GameRegistry.Player.SnsId);
            bodyDic.Add("app_id", Resolver.AppConfig.AppId);
            bodyDic.Add("app_version", Resolver.AppliInfo.Version.ToString());
            string json = JsonConvert.SerializeObject(bodyDic);

            // The four fields travel as one JSON object in the send_data parameter, e.g.
            // {"u_charge_info_id":…,"sns_id":…,"app_id":…,"app_version":…}.
            condition.Parameters.Add("send_data",json);

            // The request is a POST whose response is not read.
            await new TorritiaHttpClient(condition)
                .Post()
                .RequestAsync();
        }
    }
}
