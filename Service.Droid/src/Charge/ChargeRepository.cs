namespace Service.Droid.Charge
{
    using System.Threading.Tasks;
    using Domain;
    using Domain.BL.Api;
    using Domain.BL.Api.Torritia;
    using Domain.BL.Charge;
    using Newtonsoft.Json;

    public class ChargeRepository : IChargeRepository
    {
        /// <summary>
        /// Posts the response as JSON in the send_data field to the charge start response API and
        /// reads the server's result and callback URL.
        /// </summary>
        public async Task<ChargeReflection> NotifyChargeResultAsync(IChargeRequestResponse response)
        {
            var condition = new GameHttpCondition(Resolver.ChargeConfig.ChargeStartResponseUrl);
            condition.Parameters.Add("send_data", JsonConvert.SerializeObject(response));
            var json = await new TorritiaHttpClient(condition).Post().RequestAsStringAsync();
            return JsonConvert.DeserializeObject<ChargeReflection>(json);
        }
    }
}
