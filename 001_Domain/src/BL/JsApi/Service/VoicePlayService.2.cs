using System.Threading.Tasks;
using Core.Extensions;
using Domain.BL.Sound;
using Newtonsoft.Json.Linq;

namespace Domain.BL.JsApi.Service
{
    /// <summary>
    /// Plays a voice clip named by the page, optionally adjusting BGM and voice volume in the same
    /// request.
    /// </summary>
    internal class VoicePlayService : IJsApiService
    {
        public async Task<IJsApiResponse> ExecuteAsync(string json)
        {
            var audioName = JObject.Parse(json).SelectToken("audioName");
            if (audioName.IsNullOrEmpty())
                return JsApiResponse.CreateWithStatus(JsApiStatusCode.ParamError);

            var _audioName = audioName.ToString();

            // The BGM volume is changed before the voice starts, so it applies even when the voice
            // volume is out of range.
            ChangeBgmVolumeIfNeeded(json);

            // -1 marks an absent volume; it fails the 0..1 check and falls through to the
            // default-volume play.
            var volume = JObject.Parse(json)
                .SelectToken("volume")
                .GetValueIfExist(-1.0f);

            if (volume.Between(0, 1))
            {
                await VoicePlayer.Instance.Play(_audioName, volume);
                VoicePlayer.Instance.ChangeCurrentPlayingTuneVolume(volume);
            }
            else
            {
                await VoicePlayer.Instance.Play(_audioName);
            }

            return JsApiResponse.CreateSuccess();
        }

        private void ChangeBgmVolumeIfNeeded(string json)
        {
            var bgmVolume = JObject.Parse(json).SelectToken("bgmVolume");
            if (bgmVolume.IsNullOrEmpty()) return;
            // bgmVolume is read as an int, so a fractional value is converted to an integer before
            // it is applied.
            var _bgmVolume = bgmVolume.ToObject<int>();

            BgmPlayer.Instance.ChangeCurrentPlayingTuneVolume(_bgmVolume);
        }
    }
}
