/*
 * Plays a voice clip named by voiceName, adjusting background music volume first and applying an
 * optional voice volume.
 */
using System.Threading.Tasks;
using Core.Extensions;
using Domain.BL.Sound;
using Newtonsoft.Json.Linq;

namespace Domain.BL.JsApi.Service
{
    partial class VoicePlayService : IJsApiService
    {
        public async Task<IJsApiResponse> ExecuteAsync(string json)
        {
            var voiceNameJson = JObject.Parse(json).SelectToken("voiceName");

            // A missing or empty voiceName returns ParamError before the background volume is
            // touched.
            if (voiceNameJson.IsNullOrEmpty())
            {
                return JsApiResponse.CreateWithStatus(JsApiStatusCode.ParamError);
            }

            var voiceName = voiceNameJson.ToString();

            // The BGM volume is changed before the voice starts.
            ChangeBgmVolumeIfNeeded(json);

            // Missing volume becomes -1, outside 0 to 1, so the default-volume Play call is used.
            var volume = JObject.Parse(json).SelectToken("volume").GetValueIfExist(-1f);

            if (volume.Between(0, 1))
            {
                // The volume is applied again to the current clip after Play completes.
                await VoicePlayer.Instance.Play(voiceName, volume);
                VoicePlayer.Instance.ChangeCurrentPlayingTuneVolume(volume);
            }
            else
            {
                await VoicePlayer.Instance.Play(voiceName);
            }

            return JsApiResponse.CreateSuccess();
        }
    }
}
