/*
 * Tells the server a transfer has finished by posting a session_check request with call_kind 1.
 * The request carries the contents cookie and the app ID.
 */
using System.Threading;
using System.Threading.Tasks;
using Domain.BL.Api;
using Domain.BL.Api.Torritia;

namespace Domain.BL.Transfer
{
    internal class TransferRepository
    {
        public async Task NotifyComplete(CancellationToken ct = default(CancellationToken))
        {
            var request = TorritiaHttpConditionFactory.Create("session_check");
            request.Parameters.Add("call_kind", "1");
            request.SetContentsCookie();
            await new TorritiaHttpClient(request).Post().SetAppliId().RequestAsync(ct, false);
        }
    }
}
