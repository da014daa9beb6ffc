/*
 * Alert titled sandbox, saying the app is connecting to a test environment.
 */
namespace Domain.Config.Message
{
    public class SandBoxAccessMessage : IAlertMessage
    {
        public string Title { get { return "sandbox"; } }

        public string Message { get { return "テスト環境に接続します。"; } }

        public string Accept { get { return "OK"; } }
    }
}
