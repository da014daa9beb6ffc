/*
 * Confirm prompt before cache deletion, warning that pages may load slowly for a while.
 * System.Environment.NewLine supplies the line breaks.
 */
namespace Domain.Config.Message
{
    public class CacheClearMessage : IConfirmMessage
    {
        public string Title { get { return string.Empty; } }

        public string Message { get { return string.Format("キャッシュ削除した場合。{0}一時的にページの読み込みに{1}時間がかかることがございます。", System.Environment.NewLine, System.Environment.NewLine); } }

        public string Accept { get { return "削除"; } }
        public string Cancel { get { return "キャンセル"; } }
    }
}
