/*
 * Ends the app by killing its own Android process, skipping normal activity shutdown.
 */
using Android.OS;
using Domain.BL.Terminal;

namespace Service.Droid.Terminal
{
    public class AppTerminal : IAppTerminal
    {
        public void Exit()
        {
            Process.KillProcess(Process.MyPid());
        }
    }
}
