/*
 * Alert titled deletion complete. Its text says the app cache is deleted automatically after 30
 * days.
 */
namespace Domain.Config.Message
{
    public class CacheClearCompleteMessage : IAlertMessage
    {
        public string Accept { get { return "OK"; } }

        public string Title { get { return "削除完了"; } }

        public string Message
        {
            get
            {
                return "アプリキャッシュは30日経過後に\n自動的に削除されます。";
            }
        }
    }
}
