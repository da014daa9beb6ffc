/*
 * Link-API service that completes with a Success response on a thread-pool task; the url argument
 * does not affect the result.
 */
namespace Domain.BL.LinkApi.Service
{
    using System.Threading.Tasks;

    using Domain.BL.LinkApi;

    class LaunchApplication: ILinkApiService
    {
        public async Task<ILinkApiResponse> ExecuteAsync(string url)
        {
            return await Task.Factory.StartNew<LinkApiResponse>(() =>
            {
                return new LinkApiResponse
                {
                    Status = LinkApiStatusCode.Success
                };
            });
        }
    }
}
