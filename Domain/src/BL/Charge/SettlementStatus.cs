/*
 * Settlement outcome with Complete fixed at 0. Canceled and Error take 1 and 2 by position, so
 * reordering the members changes their values.
 */
namespace Domain.BL.Charge
{
    public enum SettlementStatus
    {
        /// <summary>
        /// 正常に決済が完了
        /// </summary>
        Complete = 0,
        /// <summary>
        /// 決済がキャンセルされた
        /// </summary>
        Canceled,
        /// <summary>
        /// エラーが発生
        /// </summary>
        Error
    }
}
