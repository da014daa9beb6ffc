/*
 * Carries the outcome of a purchase or a restore in a JSON-serializable shape: player and app
 * identifiers, the signature, the purchase serialized again as JSON, and the charge id. The
 * purchase object itself is excluded from JSON.
 */
namespace Service.Droid.Charge
{
    using Newtonsoft.Json;
    using Domain;
    using Domain.BL.Charge;

    public class ChargeRequestResponse : IChargeRequestResponse
    {
        /// <summary>
        /// Read from GameRegistry and Resolver when the object is constructed, not when it is
        /// serialized.
        /// </summary>
        [JsonProperty("sns_id")]
        public string SnsId { get; } = GameRegistry.Player.SnsId;

        [JsonProperty("app_id")]
        public string AppId { get; } = Resolver.AppConfig.AppId;

        [JsonProperty("signature_data")]
        public string Signature { get; } = string.Empty;

        [JsonProperty("signed_data")]
        public string PurchaseString { get; } = string.Empty;

        public ChargeRequestResponse(
            ChargeRequest request,
            ChargeRequestStatus status,
            int responseCode,
            IPurchase purchase = null)
        {
            this.ChargeId = request.ChargeId;
            this.Status = status;

            // Without a purchase, Signature and PurchaseString stay empty strings and Purchase
            // stays null.
            if (purchase == null)
            {
                return;
            }

            // Serialized from the parsed purchase object, including whatever Signature it holds.
            this.PurchaseString = JsonConvert.SerializeObject(purchase);
            this.Signature = purchase.Signature;
            this.Purchase = purchase;
        }

        /// <summary>
        /// 購入情報復元応答.
        /// </summary>
        /// <param name="purchase"></param>
        public ChargeRequestResponse(IPurchase purchase)
        {
            // Restored purchases always report OK, and the charge id comes from the purchase's
            // developer payload.
            this.ChargeId = purchase.DeveloperPayload;
            this.Status = ChargeRequestStatus.OK;

            this.PurchaseString = JsonConvert.SerializeObject(purchase);
            Resolver.Logging.Debug("Charge", this.ChargeId);
            this.Signature = purchase.Signature;
            this.Purchase = purchase;
        }

        public ChargeRequestStatus Status { get; }

        [JsonProperty("u_charge_info_id")]
        public string ChargeId { get; }

        [JsonIgnore]
        public IPurchase Purchase { get; }
    }
}
