/*
 * Lets a web view error report whether it was caused by a redirect loop.
 */
namespace Domain.BL.Error
{
    public interface IWebViewException
    {
        /// <summary>
        /// リダイレクトループエラーかどうか
        /// </summary>
        bool IsRedirectLoop { get; }
    }
}
