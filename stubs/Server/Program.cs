// Stand-in for the game platform's servers: the command line that starts StandInServer and runs
// it until the process is killed.
using System;
using System.Linq;
using System.Threading;

namespace Server
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var s = new ServerSettings();
            for (var i = 0; i + 1 < args.Length; i += 2)
            {
                var v = args[i + 1];
                switch (args[i])
                {
                    case "--port": s.Port = int.Parse(v); break;
                    case "--cert": s.CertificatePath = v; break;
                    case "--latest-version": s.LatestVersion = v; break;
                    case "--update-type": s.UpdateType = int.Parse(v); break;
                    case "--browser-version": s.BrowserVersion = v; break;
                    case "--maintenance": s.Maintenance = int.Parse(v); break;
                    case "--service-status": s.ServiceStatus = int.Parse(v); break;
                    case "--service-message": s.ServiceMessage = v; break;
                    case "--popups": s.Popups = v.Split(',', StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToArray(); break;
                    default: throw new ArgumentException("unknown option " + args[i]);
                }
            }
            new StandInServer(s).Start();
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
