/*
 * Maps a charge request outcome to later decisions: OK becomes Complete, Canceled stays Canceled
 * and any other status becomes Error.
 */
namespace Domain.BL.Charge
{
    public static class ChargeRequestStatusExtension
    {
        public static SettlementStatus ConvertToSettlementStatus(this ChargeRequestStatus status)
        {
            switch (status)
            {
                case ChargeRequestStatus.OK:
                    return SettlementStatus.Complete;
                case ChargeRequestStatus.Canceled:
                    return SettlementStatus.Canceled;
                default:
                    return SettlementStatus.Error;
            }
        }

        /// <summary>
        /// True for exactly those statuses that map to Error; OK and Canceled keep the store cache.
        /// </summary>
        public static bool ShouldRemoveStoreCache(this ChargeRequestStatus status)
        {
            return status != ChargeRequestStatus.Canceled && status != ChargeRequestStatus.OK;
        }
    }
}
