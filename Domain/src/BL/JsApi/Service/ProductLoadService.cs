/*
 * Loads product details for the item IDs in itemList and returns them as the single element of
 * Contents.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Domain.BL.Charge;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Domain.BL.JsApi.Service
{
    class ProductLoadService : IJsApiService
    {
        public const string ItemListKey = "itemList";

        public async Task<IJsApiResponse> ExecuteAsync(string json)
        {
            // The token is turned back into text and deserialized as a list of strings; a missing
            // itemList throws.
            var itemList = JsonConvert.DeserializeObject<List<string>>(JObject.Parse(json).SelectToken(ItemListKey).ToString());

            var product = await Resolver.ProductGetService.Get(itemList);

            var response = JsApiResponse.CreateSuccess();

            // The page receives an array holding one element, the product result.
            response.Contents.Add(product);

            return response;
        }
    }
}
