/*
 * Opens the absolute URL given in linkUrl in the system browser, returning ParamError for a
 * missing or non-absolute value.
 */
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
            return await Task.Factory.StartNew<JsApiResponse>(() =>
            {
                var urlJson = JObject.Parse(json).SelectToken("linkUrl");

                // A linkUrl that is not an absolute URI is a parameter error.
                if(urlJson.IsNullOrEmpty() || !System.Uri.TryCreate(urlJson.ToString(), System.UriKind.Absolute, out var uri))
                {
                    return JsApiResponse.CreateWithStatus(JsApiStatusCode.ParamError);
                }

                // The open is queued on the main thread and not awaited, so Success returns before
                // the browser actually opens.
                Xamarin.Forms.Device.BeginInvokeOnMainThread(()=>
                {
                    Xamarin.Forms.Device.OpenUri(uri);
                });

                return JsApiResponse.CreateSuccess();
            });
        }
    }
}
