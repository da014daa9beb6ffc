/*
 * Device-side outcome of a store purchase request. OK is 0. The two ownership states, already
 * owned and not owned, are kept apart from cancellation and the generic Error.
 */
namespace Domain.BL.Charge
{
    public enum ChargeRequestStatus
    {
        /// <summary>
        /// 成功
        /// </summary>
        OK = 0,

        /// <summary>
        /// キャンセル
        /// </summary>
        Canceled = 1,

        /// <summary>
        /// アイテムを所持済み
        /// </summary>
        ItemAlreadyOwned = 2,

        /// <summary>
        /// エラー
        /// </summary>
        Error = 3,

        /// <summary>
        /// 所持していない
        /// </summary>
        ItemNotOwned = 4,
    }
}
