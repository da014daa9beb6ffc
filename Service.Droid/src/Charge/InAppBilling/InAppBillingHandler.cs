/*
 * Wraps the billing service for one activity: launching a purchase, querying product details,
 * listing owned purchases and consuming them. GetPurchases is the shared source for owned items.
 * It pages through the service with a continuation token, verifies each signature with the public
 * key and yields parsed Purchase objects lazily, and the GetPurchase overloads filter that
 * sequence. LaunchPurchaseFlow consumes any owned purchase of the same product before asking for a
 * buy intent, and reports early failures through OnRequested. Otherwise it hands control to the
 * billing activity, whose result returns through the activity rather than this class.
 */
namespace Service.Droid.Charge.InAppBilling
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Android.App;
    using Android.OS;
    using Android.Content;
    using Core.Extensions;
    using Newtonsoft.Json;
    using Domain.BL.Charge;
    using Com.Android.Vending.Billing;
    using Service.Droid.Config;
    /// <summary>
    /// 課金制御クラス
    /// </summary>
    internal class InAppBillingHandler : IInAppBillingHandler
    {
        private readonly Activity activity;
        private readonly IInAppBillingService billingService;
        private readonly string publicKey;

        public InAppBillingHandler(Activity activity, IInAppBillingService billingService, string publicKey)
        {
            this.billingService = billingService;
            this.activity = activity;
            this.publicKey = publicKey;
        }

        /// <summary>
        /// Raised only for failures before the billing activity starts; it is invoked without a
        /// null check, so a subscriber is required.
        /// </summary>
        public event EventHandler<ChargeRequestEventArgs> OnRequested;

        /// <summary>
        /// 課金リクエスト.
        /// </summary>
        /// <param name="request"></param>
        public void LaunchPurchaseFlow(ChargeRequest request)
        {
            // An owned purchase of the same product is consumed first, so the product can be
            // bought again.
            var purchase = this.GetPurchase(request.ProductId);
            if (purchase != null)
            {
                this.ConsumePurchase(purchase);
            }

            // Same call shape as the gateway: API version 3, "inapp", and ChargeId as the
            // developer payload.
            var buyIntentBundle = this.billingService.GetBuyIntent(3, this.activity.PackageName, request.ProductId, "inapp", request.ChargeId);
            if (!buyIntentBundle.IsSuccess())
            {
                var result = buyIntentBundle.GetResultFromBundle();
                this.OnRequested(this, new ChargeRequestEventArgs(request, result.ConvertToChargeRequestStatus(), (int)result));
                return;
            }

            var buyIntent = buyIntentBundle.GetParcelable("BUY_INTENT") as PendingIntent;
            if (buyIntent == null)
            {
                // A missing pending intent is reported as ItemNotOwned, with Error as the numeric
                // code.
                this.OnRequested(this, new ChargeRequestEventArgs(request, ChargeRequestStatus.ItemNotOwned, (int)BillingResult.Error));
                return;
            }

            this.activity.StartIntentSenderForResult(buyIntent.IntentSender, (int)ActivityRequestCode.ChargeRequest, new Intent(), 0, 0, 0);
        }

        /// <summary>
        /// 商品リスト取得.
        /// </summary>
        /// <param name="productIdList"></param>
        /// <param name="itemType"></param>
        /// <returns></returns>
        private Task<IList<Product>> QueryInventoryAsync(IList<string> productIdList, string itemType)
        {
            // The service call is wrapped in a task started with Task.Factory.StartNew so callers
            // can await it.
            return Task.Factory.StartNew<IList<Product>>(() =>
            {
                var query = new Bundle();
                query.PutStringArrayList("ITEM_ID_LIST", productIdList);
                var products = this.billingService.GetSkuDetails(3, this.activity.PackageName, itemType, query);

                // A reply without DETAILS_LIST, or with a null list, yields an empty list rather
                // than an error.
                if (!products.ContainsKey("DETAILS_LIST"))
                {
                    return new List<Product>();
                }

                var jsonList = products.GetStringArrayList("DETAILS_LIST");
                if (jsonList == null)
                {
                    return new List<Product>();
                }

                // Each entry is a JSON string parsed into one Product.
                return jsonList.Select(JsonConvert.DeserializeObject<Product>).ToList();
            });
        }

        /// <summary>
        /// 商品の取得（1個）
        /// </summary>
        /// <param name="productId"></param>
        /// <returns></returns>
        public async Task<Product> GetProduct(string productId)
        {
            var list = await this.GetProduct(new List<string> { productId });
            // First throws when the service returns no details for the id.
            return list.First();
        }

        public async Task<IList<Product>> GetProduct(IList<string> productIds)
        {
            var list = await this.QueryInventoryAsync(productIds, "inapp");
            return list.ToList();
        }

        /// <summary>
        /// 消費型商品配布.
        /// </summary>
        /// <param name="purchase"></param>
        /// <returns></returns>
        public bool ConsumePurchase(IPurchase purchase)
        {
            if (purchase == null)
            {
                throw new ArgumentNullException(nameof(purchase));
            }

            return this.ConsumePurchase(purchase.PurchaseToken);
        }

        public bool ConsumePurchase(string token)
        {
            if (string.IsNullOrEmpty(token))
            {
                // Null or empty tokens are rejected before any service call.
                throw new ArgumentException("Purchase token is null or empty");
            }

            // 消費型商品の配布
            var response = this.billingService.ConsumePurchase(3, this.activity.PackageName, token);
            // The int reply counts as success only when Create maps it to BillingResult.OK.
            return BillingResultUtility.IsSuccess(response);
        }

        /// <summary>
        /// 購入制御オブジェクトから指定し商品IDのPurchaseを1件取得
        /// 未取得の場合はnull
        /// </summary>
        /// <param name="productId"></param>
        /// <returns></returns>
        public Purchase GetPurchase(string productId, string payload = null)
        {
            // GetPurchases is lazy, so FirstOrDefault stops requesting further pages once a match
            // is found.
            var collection = this.GetPurchases();
            if (payload.IsNullOrWhiteSpace())
            {
                return collection.FirstOrDefault(p => p.ProductId == productId);
            }

            // With a payload, matching goes through Purchase's two-argument Equals on product id
            // and payload.
            return collection.FirstOrDefault(p => p.Equals(productId, payload));
        }

        public IDictionary<string, Purchase> GetPurchase(IList<string> productIds)
        {
            // Collects the verified owned purchases whose product id is in productIds, keyed by
            // product id.
            return this.GetPurchases()
                .Where(p => productIds.Contains(p.ProductId))
                .ToSafeDictionary(p => p.ProductId);
        }

        public IEnumerable<Purchase> GetPurchases()
        {
            // Null asks for the first page; each reply's token then fetches the next.
            string continuationToken = null;
            do
            {
                var ownedItems = this.billingService.GetPurchases(3, this.activity.PackageName, "inapp", continuationToken);
                if (!ownedItems.IsSuccess())
                {
                    // A failed page, or one lacking any of the three lists, ends enumeration
                    // quietly; purchases already yielded stay with the caller.
                    yield break;
                }

                if (!ValidOwnedItems(ownedItems))
                {
                    yield break;
                }

                var items = ownedItems.GetStringArrayList("INAPP_PURCHASE_ITEM_LIST");
                var dataList = ownedItems.GetStringArrayList("INAPP_PURCHASE_DATA_LIST");
                var signatures = ownedItems.GetStringArrayList("INAPP_DATA_SIGNATURE_LIST");

                // The three lists are read by the same index, so the data and signature lists must
                // be at least as long as the item list.
                for (var i = 0; i < items.Count; i++)
                {
                    var data = dataList[i];
                    var sign = signatures[i];

                    // 署名の検証
                    if (!Security.VerifyPurchase(this.publicKey, data, sign))
                    {
                        // Purchases that fail signature verification are skipped without notice.
                        continue;
                    }

                    var purchase = JsonConvert.DeserializeObject<Purchase>(data);
                    purchase.Signature = signatures[i];
                    yield return purchase;
                }

                // A null or blank token ends the loop.
                continuationToken = ownedItems.GetString("INAPP_CONTINUATION_TOKEN");
            }
            while (!string.IsNullOrWhiteSpace(continuationToken));
        }

        private static bool ValidOwnedItems(Bundle purchased)
        {
            return
                purchased.ContainsKey("INAPP_PURCHASE_ITEM_LIST") &&
                purchased.ContainsKey("INAPP_PURCHASE_DATA_LIST") &&
                purchased.ContainsKey("INAPP_DATA_SIGNATURE_LIST");
        }
    }
}
