/*
 * YES/NO confirmation warning that data will be initialized and asking whether the user really
 * wants to go on.
 */
namespace Domain.Config.Message
{
    public class InitializationConfirmationMessage : IConfirmMessage
    {
        public string Title { get { return string.Empty; } }

        public string Message { get { return string.Format("データが初期化されます。{0}本当によろしいですか？", System.Environment.NewLine); } }

        public string Accept { get { return "YES"; } }
        public string Cancel { get { return "NO"; } }
    }
}
