/*
 * Fetches the service status, unless the call is not forced and less than ten minutes have passed,
 * in which case it returns a new empty ServiceCheck. After a completed request, the cached
 * ServiceCheckPreference is stamped with the current time and saved before the JSON body is
 * deserialized.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Domain.BL.Api.Torritia;
using Newtonsoft.Json;

namespace Domain.BL.ServiceCheck
{
    using Domain.BL.Api;
    using Domain.BL.Api.ServiceCheck;
    using Core.Net;

    public class ServiceCheckRepository
    {

		public async Task<BL.ServiceCheck.ServiceCheck> ServiceCheckAsync(bool isForce = false, CancellationToken ct = default(CancellationToken))
		{
            ServiceCheckPreference pref = await GameRegistry.GetServiceCheckPreferenceAsync();
            // In the throttled case nothing is sent, and the result's flags come from the default
            // value of Status.
            if (!isForce && !pref.IsServiceCheckInterval())
            {
                return new BL.ServiceCheck.ServiceCheck();
            }

            var condition = ServiceCheckHttpConditionFactory.Create("service_check.php");
			condition.Parameters.Add("app_id", Resolver.AppConfig.AppId);
            condition.Parameters.Add("sns_id", GameRegistry.Player.SnsId);
            condition.Parameters.Add("reg_type", Resolver.AppConfig.ServiceCheckRegType);
            var provider = new HttpClientProvider(condition);
			var result = await provider.Get().RequestAsStringAsync(ct);

            // The stamp is written only after the request returns, so a request that throws leaves
            // the time unchanged and the next call tries again.
            pref.LatestDate = DateTime.Now;
            await GameRegistry.SaveServiceCheckPreferencesAsync(pref);

			return JsonConvert.DeserializeObject<BL.ServiceCheck.ServiceCheck>(result);
		}
    }
}
