/*
 * Static front for Acr.UserDialogs. Every alert overload ends in the private AlertAsync, while
 * ConfirmAsync awaits the dialog itself. The generic overloads build the message with its
 * parameterless constructor. The loading indicators pass straight through and send no close
 * notice.
 */
using System.Threading.Tasks;
using Domain;
using Domain.Config.Message;
using Dialogs = Acr.UserDialogs.UserDialogs;

namespace Xf.Controls.UserDialogs
{
    /// <summary>
    /// The app's dialogs over Acr.UserDialogs; each dialog's close is reported to
    /// Resolver.UserDialogExtension.
    /// </summary>
    public static class UserDialog
    {
        public static Task AlertAsync(IAlertMessage message)
        {
            return AlertAsync(message.Message, message.Title, message.Accept);
        }

        public static Task AlertAsync<T>() where T : IAlertMessage, new()
        {
            return AlertAsync(new T());
        }

        public static Task AlertAsync(string message)
        {
            // Without a message object, the title is empty and the button reads OK.
            return AlertAsync(message, string.Empty, "OK");
        }

        public static Task AlertCommunicationErrorAsync()
        {
            return AlertAsync<CommunicationErrorMessage>();
        }

        public static async Task<bool> ConfirmAsync(IConfirmMessage message)
        {
            var result = await Dialogs.Instance.ConfirmAsync(message.Message, message.Title, message.Accept, message.Cancel);
            // Runs before the answer is returned, so the close notice comes before the caller
            // reacts. If the dialog task faults, this call is skipped.
            Resolver.UserDialogExtension.UserDialogClosed();
            return result;
        }

        public static Task<bool> ConfirmAsync<T>() where T : IConfirmMessage, new()
        {
            return ConfirmAsync(new T());
        }

        public static void ShowLoading()
        {
            Dialogs.Instance.ShowLoading();
        }

        public static void HideLoading()
        {
            Dialogs.Instance.HideLoading();
        }

        static async Task AlertAsync(string message, string title, string accept)
        {
            await Dialogs.Instance.AlertAsync(message, title, accept);
            Resolver.UserDialogExtension.UserDialogClosed();
        }
    }
}
