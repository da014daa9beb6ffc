namespace Service.Droid.Charge
{
    using System.Threading.Tasks;
    using Domain;
    using Domain.BL.Charge;

    /// <summary>
    /// Decides from the store's answer what the charge page does: cancel, guide to the store cache
    /// page, or send the purchase to the server.
    /// </summary>
    public class ChargeReflector : IChargeReflector
    {
        public static readonly string Tag = "Charge";

        private readonly ChargeRequestResponse response;

        public ChargeReflector(ChargeRequestResponse response)
        {
            this.response = response;
        }

        public string ChargeId => this.response.ChargeId;

        public string ProductId => this.response.Purchase?.ProductId;

        public bool ShouldConfirmStoreCacheOnError => this.response.Status.ShouldRemoveStoreCache();

        public bool IsSuccessful => this.response.Status == ChargeRequestStatus.OK;

        /// <summary>
        /// A buy screen that ends with nothing owned counts as cancelled by the user.
        /// </summary>
        public bool IsUserCanceled => this.response.Status == ChargeRequestStatus.Canceled || this.response.Status == ChargeRequestStatus.ItemNotOwned;

        public Task Cancel()
        {
            Resolver.Logging.Debug(Tag, $"canceled: {this.ChargeId}");
            return Task.CompletedTask;
        }

        public Task<ChargeReflection> ReflectAsync()
        {
            return Resolver.ChargeRepository.NotifyChargeResultAsync(this.response);
        }
    }
}
