// Stands in for Acr.UserDialogs, the library that shows the app's alert, confirm and loading
// dialogs. It prints each dialog and waits until the device host answers it through Answer.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Acr.UserDialogs
{
    public interface IUserDialogs
    {
        Task AlertAsync(string message, string title = null, string okText = null);

        Task<bool> ConfirmAsync(string message, string title = null, string okText = null, string cancelText = null);

        void ShowLoading(string title = null);

        void HideLoading();
    }

    public class UserDialogs : IUserDialogs
    {
        static readonly Queue<TaskCompletionSource<bool>> open = new Queue<TaskCompletionSource<bool>>();

        public static IUserDialogs Instance { get; } = new UserDialogs();

        /// <summary>
        /// Does nothing in this stub; Acr.UserDialogs uses the activity given here to show its
        /// dialogs over.
        /// </summary>
        public static void Init(Android.App.Activity activity)
        {
        }

        /// <summary>
        /// Answers the oldest open dialog; false when none is open.
        /// </summary>
        public static bool Answer(bool accept)
        {
            TaskCompletionSource<bool> dialog;
            lock (open)
            {
                if (!open.TryDequeue(out dialog))
                {
                    return false;
                }
            }
            dialog.SetResult(accept);
            return true;
        }

        public Task AlertAsync(string message, string title = null, string okText = null)
        {
            return Show(message, title, $"[{okText}]");
        }

        public Task<bool> ConfirmAsync(string message, string title = null, string okText = null, string cancelText = null)
        {
            return Show(message, title, $"[{cancelText}|{okText}]");
        }

        public void ShowLoading(string title = null)
        {
            // Only prints here; Acr.UserDialogs shows an on-screen progress dialog.
            Console.WriteLine("[loading] show");
        }

        public void HideLoading()
        {
            Console.WriteLine("[loading] hide");
        }

        static Task<bool> Show(string message, string title, string buttons)
        {
            var dialog = new TaskCompletionSource<bool>();
            lock (open)
            {
                open.Enqueue(dialog);
            }
            Console.WriteLine($"[dialog] {title} / {message?.Replace("\r\n", " ").Replace('\n', ' ')} {buttons}");
            return dialog.Task;
        }
    }
}
