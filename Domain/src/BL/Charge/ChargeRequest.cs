/*
 * JSON body that names one charge by its charge info id, product id and list id.
 */
using Newtonsoft.Json;

namespace Domain.BL.Charge
{
    public class ChargeRequest
    {
        [JsonProperty("u_charge_info_id")]
        public string ChargeId { get; set; }

        [JsonProperty("product_id")]
        public string ProductId { get; set; }
        
        [JsonProperty("list_id")]
        public string ListId { get; set; }
    }
}
