/*
 * JS API handler that passes the request's "token" value to Resolver.Adjust.TrackEvent. It answers
 * ParamError when the token is missing or empty and success otherwise.
 */
using System.Threading.Tasks;
using Core.Extensions;
using Newtonsoft.Json.Linq;

namespace Domain.BL.JsApi.Service
{
    internal class AdvertisingAdjustTrackEventService : IJsApiService
    {
        public async Task<IJsApiResponse> ExecuteAsync(string json)
        {
            var token = JObject.Parse(json).SelectToken("token");
            if (token.IsNullOrEmpty())
                return JsApiResponse.CreateWithStatus(JsApiStatusCode.ParamError);

            Resolver.Adjust.TrackEvent(token.ToString());

            return JsApiResponse.CreateSuccess();
        }
    }
}
