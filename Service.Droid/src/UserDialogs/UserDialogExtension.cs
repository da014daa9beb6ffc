using Domain.BL.Layout;
using Domain.BL.UserDialogs;
using Xamarin.Forms;

namespace Service.Droid.UserDialogs
{
    public class UserDialogExtension : IUserDialogExtension
    {
        public void UserDialogClosed()
        {
            // Only in full-screen mode; the dialog can bring the status bar back, so hide it
            // again.
            if (LayoutResolver.IsFullScreen)
            {
                App.Instance.HideStatusBar?.Invoke();
            }
        }
    }
}
