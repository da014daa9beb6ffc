using System;
using Domain.BL.User;

namespace Service.Droid.User
{
    /// <summary>
    /// The app's version is the package's version name, e.g. 2.9.
    /// </summary>
    public class AppliInfoService : AppliInfoServiceBase
    {
        public override Version Version => new Version(App.Instance.PackageManager.GetPackageInfo(App.Instance.PackageName, 0).VersionName);
    }
}
