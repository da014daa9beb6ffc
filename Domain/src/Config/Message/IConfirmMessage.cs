/*
 * Read-only strings for a confirmation: title, message, and separate labels for cancelling and
 * accepting.
 */
namespace Domain.Config.Message
{
    public interface IConfirmMessage
    {
        string Title { get; }
        string Message { get; }
        string Cancel { get; }
        string Accept { get; }
    }
}
