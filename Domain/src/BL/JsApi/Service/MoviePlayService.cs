/*
 * Checks which movie the page asked for and returns it in a movie response.
 */
using System.Threading.Tasks;
using Domain.BL.Sound;
using Newtonsoft.Json.Linq;

namespace Domain.BL.JsApi.Service
{
    class MoviePlayService : IJsApiService
    {
        public async Task<IJsApiResponse> ExecuteAsync(string json)
        {
            return await Task.Factory.StartNew(() =>
            {
                var moviePlayResponse = new MoviePlayResponse();

                // A missing movie_type throws here, which the controller reports as Error.
                var type = JObject.Parse(json).SelectToken("movie_type").ToObject<int>();

                // Only type 1, the opening movie, is recognised.
                if (type == 1)
                {
                    moviePlayResponse.Type = MovieType.Opening;
                    moviePlayResponse.Status = JsApiStatusCode.Success;
                }
                else
                {
                    // Any other type gets Error rather than ParamError, with Type left unset.
                    moviePlayResponse.Status = JsApiStatusCode.Error;
                }

                return moviePlayResponse;
            });
        }
    }
}
