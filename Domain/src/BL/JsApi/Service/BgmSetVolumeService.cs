/*
 * Sets the current background tune's volume on a thread-pool task; a missing or out-of-range
 * volume returns ParamError and changes nothing.
 */
using System.Threading.Tasks;
using Core.Extensions;
using Domain.BL.Sound;
using Newtonsoft.Json.Linq;

namespace Domain.BL.JsApi.Service
{
    class BgmSetVolumeService : IJsApiService
    {
        public async Task<IJsApiResponse> ExecuteAsync(string json)
        {
            return await Task.Factory.StartNew(() => 
            {
                // A missing volume yields -1, which fails the range check.
                var volume = JObject.Parse(json).SelectToken("volume").GetValueIfExist(-1f);

                if (volume.Between(0, 1))
                {
                    BgmPlayer.Instance.ChangeCurrentPlayingTuneVolume(volume);
                }
                else
                {
                    // Returning here skips the success return below.
                    return JsApiResponse.CreateWithStatus(JsApiStatusCode.ParamError);
                }

                return JsApiResponse.CreateSuccess();
            });
        }
    }
}
