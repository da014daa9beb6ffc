/*
 * Read-only strings for an alert: title, message and one accept label, with no cancel option.
 */
namespace Domain.Config.Message
{
    public interface IAlertMessage
    {
        string Title { get; }
        string Message { get; }
        string Accept { get; }
    }
}
