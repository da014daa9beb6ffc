/*
 * Alert saying this button is unavailable right now, with an OK button and no title.
 */
namespace Domain.Config.Message
{
    public class ButtonDisabledErrorMessage : IAlertMessage
    {
        public string Title { get { return string.Empty; } }

        public string Accept { get { return "OK"; } }

        public string Message { get { return "現在このボタンはご利用できません。"; } }
    }
}
