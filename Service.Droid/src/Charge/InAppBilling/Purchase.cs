namespace Service.Droid.Charge.InAppBilling
{
    using Domain.BL.Charge;
    using Newtonsoft.Json;

    /// <summary>
    /// A purchase as Play's billing reports it in INAPP_PURCHASE_DATA. The signature travels
    /// beside the JSON, not in it.
    /// </summary>
    public class Purchase : IPurchase
    {
        [JsonProperty("packageName")]
        public string PackageName { get; set; }

        [JsonProperty("orderId")]
        public string OrderId { get; set; }

        [JsonProperty("productId")]
        public string ProductId { get; set; }

        [JsonProperty("developerPayload")]
        public string DeveloperPayload { get; set; }

        [JsonProperty("purchaseToken")]
        public string PurchaseToken { get; set; }

        [JsonProperty("purchaseTime")]
        public long PurchaseTime { get; set; }

        [JsonProperty("purchaseState")]
        public int PurchaseState { get; set; }

        [JsonIgnore]
        public string Signature { get; set; }

        /// <summary>
        /// Whether this is the purchase of that product made with that payload (the charge id).
        /// </summary>
        public bool Equals(string productId, string payload)
        {
            return ProductId == productId && DeveloperPayload == payload;
        }
    }
}
