using Newtonsoft.Json;

namespace Domain.BL.Charge
{
    /// <summary>
    /// Product information
    /// </summary>
    public class Product
    {
        /// <summary>
        /// Product identifier
        /// </summary>
        [JsonProperty("productId")]
        public string ProductId { get; set; }

        /// <summary>
        /// Product title
        /// </summary>
        [JsonProperty("title")]
        public string Title { get; set; }

        /// <summary>
        /// Price formatted (currency + amount) for end users
        /// </summary>
        [JsonProperty("price")]
        public string Price { get; set; }

        /// <summary>
        /// Currency code
        /// </summary>
        [JsonProperty("price_currency_code")]
        public string CurrencyCode { get; set; }

        /// <summary>
        /// Price amount in micro-units, where 1,000,000 micro-units equal one unit of the currency
        /// </summary>
        [JsonProperty("price_amount_micros")]
        public long PriceAmountMicros { get; set; }

        /// <summary>
        /// Product existence of the consumable products
        /// </summary>
        [JsonProperty("existsConsumable")]
        public bool ExistsConsumable { get; set; }
    }
}
