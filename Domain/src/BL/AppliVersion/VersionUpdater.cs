/*
 * Decides whether the installed app needs updating and keeps the server's UpdateInfo.
 */
using Domain.BL.User;
using System;

namespace Domain.BL.AppliVersion
{
    public class VersionUpdater
    {
        public UpdateInfo UpdateInfo { private set; get; }

        private readonly Version latestVersion;
        public readonly VersionUpdateMode mode;

        public bool IsUpdateTarget
        {
            get { return mode != VersionUpdateMode.NoUpdate; }
        }

        public VersionUpdater(
            IAppliInfoService appliInfo, 
            UpdateInfo updateInfo)
        {
            this.latestVersion = updateInfo.LatestVersion;
            this.UpdateInfo = updateInfo;
            // The server mode applies only when the installed version is older; e.g. 1.2 against
            // 1.3 keeps Manual, while 1.3 against 1.3 or a null latest version gives NoUpdate.
            this.mode = appliInfo.Version.CompareTo(this.latestVersion) < 0
                ? updateInfo.Mode
                : VersionUpdateMode.NoUpdate;
        }
    }
}
