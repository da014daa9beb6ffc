/*
 * Downloads the image at image_url and hands its bytes to the platform image-save service.
 */
using System.Net.Http;
using System.Threading.Tasks;
using Core.Extensions;
using Newtonsoft.Json.Linq;

namespace Domain.BL.JsApi.Service
{
    class ImageSaveService : IJsApiService
    {
        public async Task<IJsApiResponse> ExecuteAsync(string json)
        {
            var urlJson = JObject.Parse(json).SelectToken("image_url");

            // A missing or empty image_url returns ParamError before any request is made.
            if (urlJson.IsNullOrEmpty())
            {
                return JsApiResponse.CreateWithStatus(JsApiStatusCode.ParamError);
            }

            using HttpClient hc = new HttpClient();

            // A failed or non-success HTTP request throws here, so nothing is saved and the
            // controller reports Error.
            var image = await hc.GetByteArrayAsync(urlJson.ToString());

            Resolver.ImageSave.SaveImageToStorage(image);

            return JsApiResponse.CreateSuccess();
        }
    }
}
