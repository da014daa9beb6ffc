/*
 * Contract for a single pending store charge. It exposes the charge and product ids and outcome
 * flags. The caller either cancels the charge or reports it with ReflectAsync, which yields the
 * server's ChargeReflection.
 */
using System.Threading.Tasks;

namespace Domain.BL.Charge
{
    /// <summary>
    /// チャージレシートを 受け取る、受け取らない　など決める担当
    /// </summary>
    public interface IChargeReflector
    {
        /// <summary>
        /// Identifier of this charge. ConfirmRestartChargeMessage shows an id like this as the
        /// purchase ID, but only when it is not blank.
        /// </summary>
        string ChargeId { get; }

        string ProductId { get; }

        /// <summary>
        /// Flag that the caller reads on failure; its name matches
        /// ShouldConfirmStoreCacheOnErrorMessage.
        /// </summary>
        bool ShouldConfirmStoreCacheOnError { get; }

        /// <summary>
        /// 成功ならtrue、失敗ならfalse
        /// </summary>
        /// <value><c>true</c> if is successful; otherwise, <c>false</c>.</value>
        bool IsSuccessful { get; }

        /// <summary>
        /// ユーザーによって購入がキャンセルされた場合、true
        /// </summary>
        /// <value><c>true</c> if is user canceled; otherwise, <c>false</c>.</value>
        bool IsUserCanceled { get; }

        /// <summary>
        /// キャンセルする
        /// </summary>
        Task Cancel();

        /// <summary>
        /// サーバーにチャージしたことを伝え、受け取る
        /// </summary>
        /// <returns>チャージ結果</returns>
        Task<ChargeReflection> ReflectAsync();
    }
}
