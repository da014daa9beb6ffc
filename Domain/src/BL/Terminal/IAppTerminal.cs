/*
 * Exit is called from shared code, and each platform decides how to shut the app down.
 */
namespace Domain.BL.Terminal
{
    /// <summary>
    /// 端末側でアプリケーションを終了する
    /// </summary>
    public interface IAppTerminal
    {
        void Exit();
    }
}
