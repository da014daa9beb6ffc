/*
 * Alert reporting that the purchase was cancelled, with an OK button and no title.
 */
namespace Domain.Config.Message
{
    public class ChargeCancelMessage : IAlertMessage
    {
        public string Title { get { return string.Empty; } }

        public string Message { get { return "購入がキャンセルされました。"; } }

        public string Accept { get { return "OK"; } }
    }
}
