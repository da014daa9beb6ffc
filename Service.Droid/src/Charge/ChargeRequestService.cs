/*
 * Drives a charge end to end on top of ChargeClient and reports each result as an event.
 * RequestAsync starts a purchase and then looks for a valid purchase. It either reports
 * ItemNotOwned or sends the purchase to the server through Accept and reports that reply.
 * GrantItemIfNeeded restores a pending purchase in a similar way. Each call creates and disposes
 * its own client, and each result is wrapped in a ChargeReflector before OnReceiveResponse is
 * raised.
 */
namespace Service.Droid.Charge
{
    using System;
    using System.Threading.Tasks;
    using global::Android.Content;
    using global::Android.OS;
    using Com.Android.Vending.Billing;
    using Domain;
    using Domain.BL.Charge;
    using Service.Droid.Charge.InAppBilling;
    using Service.Droid.Config;

    using static Service.Droid.Charge.InAppBilling.BillingResultExtension;

    public class ChargeRequestService : IChargeRequestService
    {
        public bool CanPayment => true;

        /// <summary>
        /// Raised with Invoke directly, so a subscriber must be attached before RequestAsync or
        /// GrantItemIfNeeded reaches a result, or a NullReferenceException follows.
        /// </summary>
        public event EventHandler<ChargeReceiveResponseEventArgs> OnReceiveResponse;

        public event EventHandler<ChargeReceiveResponseEventArgs> OnRestart;

        public async Task RequestAsync(ChargeRequest request)
        {
            using (var client = new ChargeClient())
            {
                await client.RequestAsync(request);
                var purchase = await client.GetValidPurchase();

                // 失敗時
                if (purchase == null)
                {
                    // When no valid purchase follows the flow, the result is ItemNotOwned with a
                    // fixed response code of 100 rather than a store code.
                    var response404 = new ChargeRequestResponse(request, ChargeRequestStatus.ItemNotOwned, 100);
                    var reflector404 = new ChargeReflector(response404);
                    this.OnReceiveResponse.Invoke(this, new ChargeReceiveResponseEventArgs(reflector404));
                    return;
                }

                // サーバーにレシートを送信
                var response = await client.Accept(request, purchase);
                Resolver.Logging.Debug(ChargeReflector.Tag, $"response:::::{response}");
                var reflector = new ChargeReflector(response);
                this.OnReceiveResponse.Invoke(this, new ChargeReceiveResponseEventArgs(reflector));
            }
        }

        /// <summary>
        /// 課金情報をすべて復元する.
        /// </summary>
        /// <returns></returns>
        public async Task GrantItemIfNeeded()
        {
            using (var client = new ChargeClient())
            {
                var purchase = await client.GetValidPurchase();
                // With nothing pending, no event is raised and no grant is attempted.
                if (purchase == null)
                {
                    return;
                }

                await client.GrantItemIfNeeded();
                // The restore constructor marks the response OK, with the payload as charge id.
                var response = new ChargeRequestResponse(purchase);
                var reflector = new ChargeReflector(response);

                this.OnReceiveResponse.Invoke(this, new ChargeReceiveResponseEventArgs(reflector));
            }
        }

        /// <summary>
        /// Wraps an unfinished purchase as a restore response and raises OnRestart, which must have
        /// a subscriber.
        /// </summary>
        private void RaiseRestartCharge(IPurchase notCompletedPurchase)
        {
            var response = new ChargeRequestResponse(notCompletedPurchase);
            var reflector = new ChargeReflector(response);
            this.OnRestart.Invoke(this, new ChargeReceiveResponseEventArgs(reflector));
        }
    }
}
