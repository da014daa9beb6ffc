/*
 * Authentication error prompt saying the ID or password is wrong. Yes lets the user re-enter it
 * and no ends the attempt.
 */
namespace Domain.Config.Message
{
    public class TransferErrorMessage : IConfirmMessage
    {
        public string Title { get { return "認証エラー"; } }

        public string Message { get { return "IDまたはパスワードに誤りがあります。再入力しますか？"; } }

        public string Accept { get { return "はい"; } }
        public string Cancel { get { return "いいえ"; } }
    }
}
