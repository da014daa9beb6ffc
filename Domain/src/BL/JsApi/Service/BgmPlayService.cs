/*
 * Plays background music named by audioName, optionally at a volume from 0 to 1; a missing or
 * empty audioName returns ParamError without playing anything.
 */
using System.Threading.Tasks;
using Core.Extensions;
using Domain.BL.Sound;
using Newtonsoft.Json.Linq;

namespace Domain.BL.JsApi.Service
{
    class BgmPlayService : IJsApiService
    {
        public async Task<IJsApiResponse> ExecuteAsync(string json)
        {
            var audioNameJson = JObject.Parse(json).SelectToken("audioName");

            if (audioNameJson.IsNullOrEmpty())
            {
                return JsApiResponse.CreateWithStatus(JsApiStatusCode.ParamError);
            }

            var audioName = audioNameJson.ToString();

            // Missing volume becomes -1, outside 0 to 1, so playback falls to the default-volume
            // call.
            var volume = JObject.Parse(json).SelectToken("volume").GetValueIfExist(-1f);

            // volumeのパラメータ有無のチェック
            if (volume.Between(0, 1))
            {
                // The volume is applied again to the current tune after Play completes.
                await BgmPlayer.Instance.Play(audioName, volume);
                BgmPlayer.Instance.ChangeCurrentPlayingTuneVolume(volume);
            }
            else
            {
                await BgmPlayer.Instance.Play(audioName);
            }

            return JsApiResponse.CreateSuccess();
        }
    }
}
