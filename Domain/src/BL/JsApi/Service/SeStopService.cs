/*
 * JS API handler that stops sound-effect playback inside a started task and then reports success.
 */
using System.Threading.Tasks;
using Domain.BL.Sound;

namespace Domain.BL.JsApi.Service
{
    internal class SeStopService : IJsApiService
    {
        public async Task<IJsApiResponse> ExecuteAsync(string json)
        {
            return await Task.Factory.StartNew(() =>
            {
                SePlayer.Instance.Stop();
                return JsApiResponse.CreateSuccess();
            });
        }
    }
}
