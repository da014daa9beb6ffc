/*
 * JS API handler that stops voice playback inside a started task and then reports success.
 */
using System.Threading.Tasks;
using Domain.BL.Sound;

namespace Domain.BL.JsApi.Service
{
    internal class VoiceStopService : IJsApiService
    {
        public async Task<IJsApiResponse> ExecuteAsync(string json)
        {
            return await Task.Factory.StartNew(() =>
            {
                VoicePlayer.Instance.Stop();
                return JsApiResponse.CreateSuccess();
            });
        }
    }
}
