namespace Service.Droid.Charge
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using global::Android.App;
    using Core.Extensions;
    using Domain.BL.Charge;
    using Service.Droid.Charge.InAppBilling;
    using Service.Droid.Config;

    /// <summary>
    /// One session with the store's billing service, bound on first use and unbound on Dispose.
    /// Only purchases whose signature verifies against the app's key are seen.
    /// </summary>
    internal class ChargeClient : IDisposable
    {
        private readonly Activity activity = Xamarin.Forms.Forms.Context as Activity;
        private readonly InAppBillingServiceConnection connection;
        private ChargeRequest request;

        public ChargeClient()
        {
            this.connection = new InAppBillingServiceConnection(this.activity, ChargeConfig.BillingPublicKey);
        }

        private async Task<IInAppBillingHandler> ConnectAsync()
        {
            if (!this.connection.Connected && !(await this.connection.Connect()).Connected)
            {
                throw new ChargeException("In-app billing is not available");
            }

            return this.connection.BillingHandler;
        }

        /// <summary>
        /// Runs the store's buy screen for the request; what it left owned is read with
        /// GetValidPurchase.
        /// </summary>
        public async Task<ChargeRequestResponse> RequestAsync(ChargeRequest request)
        {
            await this.ConnectAsync();
            this.request = request;
            return await new ChargeRequestGateway(this.connection.Service, request, this.activity, ChargeConfig.BillingPublicKey).Request();
        }

        /// <summary>
        /// The owned purchase of the last request's product and charge id, or any owned purchase
        /// when nothing was requested; null when there is none.
        /// </summary>
        public async Task<Purchase> GetValidPurchase()
        {
            var handler = await this.ConnectAsync();
            return this.request == null
                ? handler.GetPurchases().FirstOrDefault()
                : handler.GetPurchase(this.request.ProductId, this.request.ChargeId);
        }

        /// <summary>
        /// Consumes the purchase, so that it can be bought again, and gives the response that is
        /// sent to the server.
        /// </summary>
        public async Task<ChargeRequestResponse> Accept(ChargeRequest request, Purchase purchase)
        {
            (await this.ConnectAsync()).ConsumePurchase(purchase);
            return new ChargeRequestResponse(request, ChargeRequestStatus.OK, (int)BillingResult.OK, purchase);
        }

        /// <summary>
        /// Consumes every owned purchase.
        /// </summary>
        public async Task GrantItemIfNeeded()
        {
            var handler = await this.ConnectAsync();
            foreach (var purchase in handler.GetPurchases().ToList())
            {
                handler.ConsumePurchase(purchase);
            }
        }

        /// <summary>
        /// The owned purchases by product id.
        /// </summary>
        public async Task<Dictionary<string, Purchase>> QueryAsync()
        {
            return (await this.ConnectAsync()).GetPurchases().ToSafeDictionary(p => p.ProductId);
        }

        public async Task<IList<Product>> GetPurchasedProductAsync(IList<string> productIds)
        {
            return await (await this.ConnectAsync()).GetProduct(productIds);
        }

        public async Task<Product> GetPurchasedProductAsync(string productId)
        {
            return await (await this.ConnectAsync()).GetProduct(productId);
        }

        public void Dispose()
        {
            if (this.connection.Connected)
            {
                this.connection.Disconnect();
            }
        }
    }
}
