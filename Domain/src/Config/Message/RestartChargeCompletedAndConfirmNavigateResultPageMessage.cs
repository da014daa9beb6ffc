/*
 * Confirm prompt after purchased items were applied, asking whether to open the result page.
 * Choosing no only closes the dialog.
 */
namespace Domain.Config.Message
{
    public class RestartChargeCompletedAndConfirmNavigateResultPageMessage : IConfirmMessage
    {
        public string Title { get { return string.Empty; } }

        public string Message { get { return "購入済みのアイテムの反映が完了しました。\n結果確認ページに遷移しますか？\n※「いいえ」でダイアログを閉じます。"; } }

        public string Accept { get { return "はい"; } }

        public string Cancel { get { return "いいえ"; } }
    }
}
