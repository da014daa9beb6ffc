namespace Domain.BL.UserDialogs
{
    public interface IUserDialogExtention
    {
        void UserDialogClosed();
    }
}
