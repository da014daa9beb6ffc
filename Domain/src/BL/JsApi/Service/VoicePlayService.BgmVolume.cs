/*
 * Reads an optional bgmVolume integer from the request JSON and passes it to BgmPlayer.Instance.
 * It does nothing when the key is absent or empty, and SePlayService has the same logic.
 */
using System.Threading.Tasks;
using Core.Extensions;
using Domain.BL.Sound;
using Newtonsoft.Json.Linq;

namespace Domain.BL.JsApi.Service
{
    /// <summary>
    /// Lets the voice request also adjust the BGM volume.
    /// </summary>
    internal partial class VoicePlayService : IJsApiService
    {
        private void ChangeBgmVolumeIfNeeded(string json)
        {
            var bgmVolume = JObject.Parse(json).SelectToken("bgmVolume");
            if (bgmVolume.IsNullOrEmpty()) return;
            // For example, bgmVolume 40 is passed as 40, and text that is not a number throws.
            var bgmVolumePercent = bgmVolume.ToObject<int>();

            BgmPlayer.Instance.ChangeCurrentPlayingTuneVolume(bgmVolumePercent);
        }
    }
}
