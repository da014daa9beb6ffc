/*
 * JS API handler that answers with a SupportOpenResponse whose status is Success; it does not read
 * the request JSON.
 */
using System.Threading.Tasks;
using Domain.BL.Support;

namespace Domain.BL.JsApi.Service
{
    internal class SupportOpenService : IJsApiService
    {
        public async Task<IJsApiResponse> ExecuteAsync(string json)
        {
            return await Task.Factory.StartNew(() =>
            {
                return new SupportOpenResponse()
                {
                    Status =JsApiStatusCode.Success

                };
            });
        }
    }
}
