/*
 * Purchase-error confirm prompt saying the extra purchase failed and pointing to the FAQ. Its name
 * matches IChargeReflector.ShouldConfirmStoreCacheOnError.
 */
namespace Domain.Config.Message
{
    public class ShouldConfirmStoreCacheOnErrorMessage : IConfirmMessage
    {
        /// <summary>
        /// "課金エラー"
        /// </summary>
        public string Title { get { return "課金エラー"; } }

        /// <summary>
        /// "追加購入できませんでした。\n【 よくある質問 】をご確認の上、お問い合わせ下さい。"
        /// </summary>
        public string Message { get { return "追加購入できませんでした。\n【 よくある質問 】をご確認の上、お問い合わせ下さい。"; } }

        /// <summary>
        /// OKの代わりに表示する文言
        /// </summary>
        public string Accept { get { return "詳細"; } }

        /// <summary>
        /// キャンセルの代わりに表示する文言
        /// </summary>
        public string Cancel { get { return "閉じる"; } }
    }
}
