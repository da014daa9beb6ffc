/*
 * Deserializes the whole params JSON into footer button settings and returns them in a footer
 * response marked Success.
 */
using System.Threading.Tasks;
using Domain.BL.Footer;
using Domain.BL.Sound;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Domain.BL.JsApi.Service
{
    class FooterService : IJsApiService
    {
        public async Task<IJsApiResponse> ExecuteAsync(string json)
        {
            return await Task.Factory.StartNew<FooterButtonResponse>(() => {
                return new FooterButtonResponse()
                {
                    FooterInfo = JsonConvert.DeserializeObject<FooterButtonSettings>(json),
                    Status = JsApiStatusCode.Success
                };
            });
        }
    }
}
