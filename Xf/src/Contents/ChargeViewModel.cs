/*
 * Connects a web view's charge links to the purchase service and turns the service's responses
 * back into pages for the web view to load. The constructor subscribes to the service's response
 * and restart events and wires the URL handler. When the handler sees a charge link, RequestAsync
 * reads the link's query, shows the loading indicator and starts the purchase. The indicator stays
 * up until OnReceiveResponse or an error path hides it. OnReceiveResponse handles a user cancel
 * first, then an optional store-cache guide, then applies the result, and reports the next page
 * through OnLoadUrl.
 */
using System;
using System.Threading.Tasks;
using Core.Extensions;
using Domain;
using Domain.BL.Ad;
using Domain.BL.Charge;
using Domain.BL.Error;
using Domain.BL.Torritia;
using Domain.BL.Url;
using Domain.Config.Message;
using static Domain.Resolver;
using Xf.Controls.UserDialogs;

namespace Xf.Page.Contents
{
    partial class ChargeViewModel
    {
        /// <summary>
        /// Raised with the address the web view should show next: a callback page after a purchase,
        /// a cancel or error page, or the contact guide.
        /// </summary>
        public event EventHandler<Uri> OnLoadUrl;
        readonly IChargeRequestService ChargeRequestService = Domain.Resolver.ChargeRequestService;
        readonly ChargeUrlHandler urlHandler = new ChargeUrlHandler();

        public ChargeViewModel()
        {
            ChargeRequestService.OnReceiveResponse += OnReceiveResponse;
            ChargeRequestService.OnRestart += OnRestart;
            BindUrlHandlerEvent();
        }

        public bool ShouldOverrideUrlLoading(string url)
        {
            // Throws if url is not an absolute URI; the handler alone decides whether the view
            // model takes over the link.
            return urlHandler.ShouldHandle(new Uri(url));
        }

        void BindUrlHandlerEvent()
        {
            // The charge request runs through ActionExecutor, so the handler's event does not wait
            // for the purchase to finish.
            urlHandler.OnStartChargeRequest += (s, e) => ActionExecutor.ExecuteTask(() => RequestAsync(e.Url));
        }

        async Task RequestAsync(Uri url)
        {
            var query = url.ParseQuery();
            var chargeId = string.Empty;
            query.TryGetValue("u_charge_info_id", out chargeId);
            var userId = string.Empty;
            query.TryGetValue("sns_id", out userId);
            var listId = string.Empty;
            query.TryGetValue("list_id", out listId);
            var callbackUrl = string.Empty;
            query.TryGetValue("call_back", out callbackUrl);

            var productId = string.Empty;
            // A list_id with no entry in ProductIdMap ends the request here, before the loading
            // indicator is shown, so nothing appears to the user.
            var result = ChargeConfig.ProductIdMap.TryGetValue(listId, out productId);
            if (!result)
            {
                return;
            }

            UserDialog.ShowLoading();
            try
            {
                var request = new ChargeRequest
                {
                    ChargeId = chargeId,
                    ListId = listId,
                    ProductId = productId
                };

                // The start history is posted first and awaited, so if it throws, the purchase
                // request is never sent and the error alert is shown instead.
                await new ChargeStartHistory().sendPostChargeStartHistory(request);
                await ChargeRequestService.RequestAsync(request);
            }
            catch (Exception e)
            {
                ErrorHandler.Handle(e);
                // The indicator is hidden here only on failure; on success it stays up until
                // OnReceiveResponse hides it.
                UserDialog.HideLoading();
                await UserDialog.AlertAsync(new ChargeErrorMessage());
            }
        }

        async void OnReceiveResponse(object sender, ChargeReceiveResponseEventArgs e)
        {
            // A user cancel is handled before the store-cache check and never reaches
            // ReflectAsync.
            if (e.ChargeReflector.IsUserCanceled)
            {
                await CancelAndNavigateToCancelPage(e.ChargeReflector);
                return;
            }

            // If the user is sent to the contact guide, the purchase result is not applied here.
            if (await NavigateStoreCacheGuidePageIfNeeds(e.ChargeReflector))
            {
                return;
            }

            try
            {
                var reflection = await e.ChargeReflector.ReflectAsync();
                if (reflection.IsSuccessful)
                {
                    // Ad measurement is recorded only for a successful reflection, but the
                    // callback URL is loaded in either case.
                    await AdMeasurement.OnPurchased(e.ChargeReflector.ProductId);
                }
                OnLoadUrl(this, reflection.CallbackUrl);
                UserDialog.HideLoading();
            }
            catch (Exception ex)
            {
                ErrorHandler.Handle(ex);
                UserDialog.HideLoading();
                await UserDialog.AlertAsync(new ChargeErrorMessage());
                // Any failure while applying or measuring the purchase leaves the web view on the
                // shared cancel or error page.
                OnLoadUrl(this, ChargeConfig.CancelOrErrorUrl);
            }
        }

        /// <summary>
        /// Returns true only when the reflector asks for the store-cache check and the user
        /// confirms. In that case it loads the contact guide and hides the indicator. If the user
        /// declines, false lets OnReceiveResponse go on and apply the purchase.
        /// </summary>
        async Task<bool> NavigateStoreCacheGuidePageIfNeeds(IChargeReflector reflector)
        {
            if (!reflector.ShouldConfirmStoreCacheOnError)
            {
                return false;
            }

            if (!await UserDialog.ConfirmAsync<ShouldConfirmStoreCacheOnErrorMessage>())
            {
                return false;
            }

            OnLoadUrl(this, new TorritiaUri("contact/showTopContactAndroid", true));
            UserDialog.HideLoading();
            return true;
        }

        async Task DisplayConfirmRestartAlert(IChargeReflector reflector)
        {
            var product = await ProductGetService.Get(reflector.ProductId);
            await UserDialog.AlertAsync(new ConfirmRestartChargeMessage(reflector.ChargeId, product));
        }

        async Task CancelAndNavigateToCancelPage(IChargeReflector reflector)
        {
            // The charge is cancelled before the user sees the cancel alert, and the cancel page
            // loads only after the alert closes.
            await reflector.Cancel();
            UserDialog.HideLoading();
            await UserDialog.AlertAsync(new ChargeCancelMessage());
            OnLoadUrl(this, ChargeConfig.CancelOrErrorUrl);
        }

        public async Task GrantItemIfNeeded()
        {
            await ChargeRequestService.GrantItemIfNeeded();
        }
    }
}
