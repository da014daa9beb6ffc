/*
 * Adapts a TorritiaHttpClient to the result-getter interface by requesting one of two redirect
 * parameter sets and returning the response body as a string.
 */
namespace Service.Droid.Torritia
{
    using System.Threading;
    using System.Threading.Tasks;
    using Domain.BL.Api.Torritia;

    public class TorritiaHttpClientResultGetter : ITorritiaHttpClientResultGetter
    {
        private readonly TorritiaHttpClient client;
        /// <summary>
        /// Captured at construction and passed to every request, and the default token cannot be
        /// cancelled.
        /// </summary>
        private readonly CancellationToken ct;

        public TorritiaHttpClientResultGetter(
            TorritiaHttpClient client,
            CancellationToken ct = default(CancellationToken))
        {
            this.client = client;
            this.ct = ct;
        }

        public Task<string> GetAsync()
        {
            return this.client.RedirectParameterForResult().RequestAsStringAsync(ct);
        }

        public Task<string> GetFromSendDataAsync()
        {
            return this.client.RedirectSendDataParameterForResult().RequestAsStringAsync(ct);
        }
    }
}
