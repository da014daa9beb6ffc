/*
 * Builds the alert for a ServiceCheck result. A non-empty server message always wins; otherwise a
 * default text is chosen by status. The button reads exit whenever the check says the app will
 * exit.
 */
using Domain.BL.ServiceCheck;

namespace Domain.Config.Message
{
    public class ServiceCheckMessage : IAlertMessage
    {
        const string DefaultTitle = "お知らせ";
        const string DefaultMaintenanceMessage = "只今メンテナンス中です。しばらく時間をおいてから再度お試しください。";
        const string DefaultTerminatedMessage = "サービスが終了しています。プレイすることが出来ません！";
        const string DefaultButtonOk = "OK";
        const string DefaultButtonExit = "終了する";

        public string Title { get { return DefaultTitle; } }
        public string Message { get; } = DefaultMaintenanceMessage;
        public string Accept { get; } = DefaultButtonOk;

        public ServiceCheckMessage(ServiceCheck serviceCheck)
        {
            // Only an exactly empty string triggers the defaults; a null Message takes the else
            // branch and is copied as it is.
            if (serviceCheck.Message == string.Empty)
            {
                // When the status is neither UnderMaintenance nor ServiceTerminated, for example
                // Warning with an empty message, the maintenance text from the initializer stays.
                if (serviceCheck.Status == ServiceCheckStatus.UnderMaintenance)
                {
                    Message = DefaultMaintenanceMessage;
                }

                if (serviceCheck.Status == ServiceCheckStatus.ServiceTerminated)
                {
                    Message = DefaultTerminatedMessage;
                }
            }
            else
            {
                Message = serviceCheck.Message;
            }

            // Set after the message is chosen and independent of the status. For example,
            // IsWillExit true with status Warning still gives the exit label.
            Accept = serviceCheck.IsWillExit ? DefaultButtonExit : DefaultButtonOk;
        }
    }
}
