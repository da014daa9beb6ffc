/*
 * JS API handler that sets the volume of the currently playing sound effect from the request's
 * volume field, inside a task started by Task.Factory.StartNew.
 */
using System.Threading.Tasks;
using Core.Extensions;
using Domain.BL.Sound;
using Newtonsoft.Json.Linq;

namespace Domain.BL.JsApi.Service
{
    internal class SeSetVolumeService : IJsApiService
    {
        public async Task<IJsApiResponse> ExecuteAsync(string json)
        {
            return await Task.Factory.StartNew(() =>
            {
                // A missing volume becomes -1 and is rejected, so 0.3 is applied while 2 or no
                // value answers ParamError.
                var volume = JObject.Parse(json)
                    .SelectToken("volume")
                    .GetValueIfExist(-1.0f);

                if (!volume.Between(0f, 1f))
                    return JsApiResponse.CreateWithStatus(JsApiStatusCode.ParamError);

                SePlayer.Instance.ChangeCurrentPlayingTuneVolume(volume);

                return JsApiResponse.CreateSuccess();
            });
        }
    }
}
