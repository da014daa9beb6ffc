/*
 * Device-side logger with four severity levels. Each method takes a tag and the message text.
 */
namespace Domain.BL.Log
{
    /// <summary>
    /// 端末側でのログ出力用
    /// </summary>
    public interface ILogging
    {
        void Debug(string tag, string message);

        void Error(string tag, string message);

        void Info(string tag, string message);

        void Warn(string tag, string message);
    }
}
