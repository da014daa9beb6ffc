/*
 * Receives UserDialog's notice after each alert or confirm dialog has closed.
 */
namespace Domain.BL.UserDialogs
{
    public interface IUserDialogExtension
    {
        void UserDialogClosed();
    }
}
