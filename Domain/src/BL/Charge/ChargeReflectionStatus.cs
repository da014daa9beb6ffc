/*
 * Server outcome codes for reflecting a store charge. Success is 1, not 0. Errors run from 2 to 5,
 * Granted (6) marks an already authorized charge, and 9999 covers any unrecognized result.
 */
namespace Domain.BL.Charge
{
    public enum ChargeReflectionStatus
    {
        /// <summary>
        /// 成功
        /// </summary>
        Success = 1,

		/// <summary>
		/// レシート検証エラー（※旧：Error １）
		/// </summary>
		ReceiptError = 2,

        /// <summary>
        /// パラメータ不正エラー
        /// </summary>
        ParameterError = 3,

        /// <summary>
        /// サーバー障害エラー
        /// </summary>
        SystemError = 4,

        /// <summary>
        /// ストア課金IDエラー
        /// </summary>
        StoreError = 5,

        /// <summary>
        /// 認可済み
        /// </summary>
        Granted = 6,

		/// <summary>
		/// 不明な基本エラー
		/// </summary>
		UnknownError=9999
    }
}
