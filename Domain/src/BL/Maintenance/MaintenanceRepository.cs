/*
 * Fetches the maintenance status with a GET to maintenance_check and deserializes the body into
 * Maintenance; a body of JSON null yields a null result, and ct cancels the request.
 */
namespace Domain.BL.Maintenance
{
    using Domain.BL.Api.Torritia;

    using System.Threading;
    using System.Threading.Tasks;
    using Newtonsoft.Json;

    public class MaintenanceRepository
    {
        public async Task<Maintenance> FindStatusAsync(CancellationToken ct = default(CancellationToken))
        {
            var client = new TorritiaHttpClient(TorritiaHttpConditionFactory.Create("maintenance_check"));
            return JsonConvert.DeserializeObject<Maintenance>(await client.Get().RequestAsStringAsync(ct));
        }
    }
}
