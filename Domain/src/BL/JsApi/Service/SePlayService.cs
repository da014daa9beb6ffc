/*
 * JS API handler that plays the sound effect named by audioName and answers ParamError when the
 * name is missing. It can first set the BGM volume from bgmVolume. When volume is in range, it
 * plays at that volume and also applies it to the current effect; otherwise it plays without a
 * volume.
 */
using System.Threading.Tasks;
using Core.Extensions;
using Domain.BL.Sound;
using Newtonsoft.Json.Linq;

namespace Domain.BL.JsApi.Service
{
    internal class SePlayService : IJsApiService
    {
        public async Task<IJsApiResponse> ExecuteAsync(string json)
        {
            var audioNameJson = JObject.Parse(json).SelectToken("audioName");
            if (audioNameJson.IsNullOrEmpty())
                return JsApiResponse.CreateWithStatus(JsApiStatusCode.ParamError);

            var audioName = audioNameJson.ToString();

            // Runs before the effect plays, even when volume is invalid; bgmVolume is read as an
            // integer, such as 50.
            ChangeBgmVolumeIfNeeded(json);

            // A missing volume yields -1, which fails the range check and leads to the plain Play
            // call.
            var volume = JObject.Parse(json)
                .SelectToken("volume")
                .GetValueIfExist(-1.0f);

            // For example, 0.5 takes this branch, while 1.5 or no volume takes the else branch.
            if (volume.Between(0, 1))
            {
                await SePlayer.Instance.Play(audioName, volume);
                SePlayer.Instance.ChangeCurrentPlayingTuneVolume(volume);
            }
            else
            {
                await SePlayer.Instance.Play(audioName);
            }

            return JsApiResponse.CreateSuccess();
        }

        private void ChangeBgmVolumeIfNeeded(string json)
        {
            var bgmVolume = JObject.Parse(json).SelectToken("bgmVolume");
            if (bgmVolume.IsNullOrEmpty()) return;
            var bgmVolumePercent = bgmVolume.ToObject<int>();

            BgmPlayer.Instance.ChangeCurrentPlayingTuneVolume(bgmVolumePercent);
        }
    }
}
