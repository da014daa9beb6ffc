/*
 * Runs one in-app billing purchase and exposes its outcome as a Task. Request asks the billing
 * service for a buy intent, launches it from the activity and subscribes to
 * App.Instance.OnActivityResult. OnPurchased then takes the matching activity result, checks the
 * response code and signature, parses the purchase and completes the task through SetBuyResult.
 * The task field is shared by these methods, so a Request call's result arrives only through the
 * task that call created.
 */
namespace Service.Droid.Charge
{
    using System.Threading.Tasks;
    using global::Android.App;
    using global::Android.OS;
    using global::Android.Content;
    using Com.Android.Vending.Billing;
    using Newtonsoft.Json;
    using Service.Droid.Charge.InAppBilling;
    using Service.Droid.Config;
    using Domain.BL.Charge;
    using Xamarin.Forms.Platform.Android;
    internal class ChargeRequestGateway
    {
        private readonly IInAppBillingService service;
        private readonly ChargeRequest request;
        private readonly Activity activity;
        private readonly string publicKey;

        /// <summary>
        /// Recreated by each Request call; SetBuyResult completes whichever instance is current at
        /// that moment.
        /// </summary>
        private TaskCompletionSource<ChargeRequestResponse> tcs;

        public ChargeRequestGateway(
            IInAppBillingService service,
            ChargeRequest request,
            Activity activity = null,
            string publicKey = null)
        {
            this.service = service;
            this.request = request;
            // Falls back to the Forms context when no activity is passed; the cast yields null if
            // that context is not an Activity.
            this.activity = activity ?? Xamarin.Forms.Forms.Context as Activity;
            // When no key is given, an empty string is passed to signature verification.
            this.publicKey = publicKey ?? string.Empty;
        }

        /// <summary>
        /// 課金リクエスト.
        /// FormsのOnResumeは課金Activity後には通らない.MainActivity.OnActivityResultハンドリング必須.
        /// </summary>
        /// <returns></returns>
        public Task<ChargeRequestResponse> Request()
        {
            this.tcs = new TaskCompletionSource<ChargeRequestResponse>();
            // Uses API version 3 and item type "inapp"; ChargeId is sent as the developer payload,
            // which OnPurchased later copies back into the request.
            var buyIntentBundle = this.service.GetBuyIntent(3, this.activity.PackageName, this.request.ProductId, "inapp", this.request.ChargeId);
            if (!buyIntentBundle.IsSuccess())
            {
                this.SetBuyResult(buyIntentBundle.GetResultFromBundle());
                return this.tcs.Task;
            }

            var buyIntent = buyIntentBundle.GetParcelable("BUY_INTENT") as PendingIntent;
            if (buyIntent == null)
            {
                this.SetBuyResult(BillingResult.Error);
                return this.tcs.Task;
            }

            // Subscribed only after the buy intent is ready, so the two early failures above leave
            // no handler attached.
            App.Instance.OnActivityResult += this.OnPurchased;
            this.activity.StartIntentSenderForResult(buyIntent.IntentSender, (int)ActivityRequestCode.ChargeRequest, new Intent(), 0, 0, 0);
            return this.tcs.Task;
        }

        private void OnPurchased(object sender, ActivityResultEventArgs e)
        {
            // Results for other request codes are ignored, and the handler stays subscribed for
            // the next one.
            if (!e.IsTargetRequest(ActivityRequestCode.ChargeRequest))
            {
                return;
            }

            // Unsubscribing before any check means only the first result with this request code
            // completes the task.
            App.Instance.OnActivityResult -= this.OnPurchased;

            BillingResult response = e.Data.GetResultFromIntent();
            if (!response.IsSuccess())
            {
                this.SetBuyResult(response);
                return;
            }

            var purchaseData = e.Data.GetStringExtra("INAPP_PURCHASE_DATA");
            var signed = e.Data.GetStringExtra("INAPP_DATA_SIGNATURE");
            // 署名検証
            if (!Security.VerifyPurchase(this.publicKey, purchaseData, signed))
            {
                this.SetBuyResult(BillingResult.Error);
                return;
            }

            var purchase = JsonConvert.DeserializeObject<Purchase>(purchaseData);
            if (purchase == null)
            {
                this.SetBuyResult(BillingResult.Error);
                return;
            }

            purchase.Signature = signed;
            this.request.ProductId = purchase.ProductId;
            // The request is rewritten from the store's data, so ChargeId becomes the payload the
            // store returned.
            this.request.ChargeId = purchase.DeveloperPayload;
            this.SetBuyResult(response, purchase);
        }

        private void SetBuyResult(BillingResult result, Purchase purchase = null)
        {
            var response = new ChargeRequestResponse(
                this.request,
                result.ConvertToChargeRequestStatus(),
                (int)result,
                purchase);

            // SetResult throws if the task is already completed, so each path above calls
            // SetBuyResult exactly once.
            this.tcs.SetResult(response);
        }
    }
}
