/*
 * Maps raw in-app billing response codes to the domain's ChargeRequestStatus by first turning the
 * integer into a BillingResult and then looking it up in a fixed table.
 */
namespace Service.Droid.Charge
{
    using System.Collections.Generic;
    using Domain.BL.Charge;
    using Service.Droid.Charge.InAppBilling;

    internal static class ResponseCodeConverter
    {
        /// <summary>
        /// Only OK, UserCanceled and ItemAlreadyOwned have entries, so a user cancel comes out as
        /// Canceled rather than Error.
        /// </summary>
        private static readonly IReadOnlyDictionary<BillingResult, ChargeRequestStatus> RequestMap = new Dictionary<BillingResult, ChargeRequestStatus>
        {
            [BillingResult.OK] = ChargeRequestStatus.OK,
            [BillingResult.UserCanceled] = ChargeRequestStatus.Canceled,
            [BillingResult.ItemAlreadyOwned] = ChargeRequestStatus.ItemAlreadyOwned,
        };

        public static ChargeRequestStatus ConvertRequest(int responseCode)
        {
            ChargeRequestStatus status;
            // Any billing code outside the three mapped results, including unknown ones, becomes
            // Error.
            return RequestMap.TryGetValue(BillingResultUtility.Create(responseCode), out status) ? status : ChargeRequestStatus.Error;
        }
    }
}
