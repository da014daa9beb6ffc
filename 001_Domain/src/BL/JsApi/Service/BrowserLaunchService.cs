using System.Threading.Tasks;
using Core.Extensions;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;

namespace Domain.BL.JsApi.Service
{
    class BrowserLaunchService : IJsApiService
    {
        public async Task<IJsApiResponse> ExecuteAsync(string json)
        {
            // The URI is opened on the main thread, and success is returned before it opens.
            return await Task.Factory.StartNew<JsApiResponse>(() =>
            {
                var urlJson = JObject.Parse(json).SelectToken("linkUrl");

                if(urlJson.IsNullOrEmpty())
                {
                    return JsApiResponse.CreateWithStatus(JsApiStatusCode.ParamError);
                }

                // A malformed linkUrl throws inside this callback, after success has already been
                // sent back.
                Xamarin.Forms.Device.BeginInvokeOnMainThread(()=>
                {
                    Xamarin.Forms.Device.OpenUri(new System.Uri(urlJson.ToString()));
                });

                return JsApiResponse.CreateSuccess();
            });
        }
    }
}
