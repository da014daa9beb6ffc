/*
 * Stops background music, fading out when fadeOut is true and stopping at once when it is false.
 */
using System;
using System.Threading.Tasks;
using Domain.BL.Sound;
using Newtonsoft.Json.Linq;

namespace Domain.BL.JsApi.Service
{
    class BgmStopService : IJsApiService
    {
        public async Task<IJsApiResponse> ExecuteAsync(string json)
        {
            return await Task.Factory.StartNew(() =>
            {
                try
                {
                    if(JObject.Parse(json).SelectToken("fadeOut").ToObject<bool>())
                    {
                        BgmPlayer.Instance.FadeOutStop();
                    }
                    else
                    {
                        BgmPlayer.Instance.Stop();
                    }
                }
                catch (Exception)
                {
                    BgmPlayer.Instance.FadeOutStop();
                    throw;
                }

                return JsApiResponse.CreateSuccess();
            });
        }
    }
}
