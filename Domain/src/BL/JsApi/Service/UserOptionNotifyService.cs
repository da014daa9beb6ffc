/*
 * JS API handler that returns a success response whose contents hold the current
 * GameRegistry.UserOption; it does not read the request JSON.
 */
using System.Threading.Tasks;

namespace Domain.BL.JsApi.Service
{
    internal class UserOptionNotifyService : IJsApiService
    {
        public async Task<IJsApiResponse> ExecuteAsync(string json)
        {
            return await Task.Factory.StartNew(() =>
            {
                var response = JsApiResponse.CreateSuccess();
                response.Contents.Add(GameRegistry.UserOption);

                return response;
            });
        }
    }
}
