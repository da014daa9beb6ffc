// Stand-in for Mono.Android's Android.Content.Res: a phone screen of 360 x 640 dp, and the app's
// assets, which are the Assets folder beside the program.
using System;
using Java.IO;

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        public Configuration Configuration { get; } = new Configuration();
    }

    public class Configuration : Java.Lang.Object
    {
        public int SmallestScreenWidthDp => 360;
        public int ScreenHeightDp => 640;
    }

    public class AssetManager : Java.Lang.Object
    {
        public AssetFileDescriptor OpenFd(string fileName)
        {
            var file = new System.IO.FileInfo(System.IO.Path.Combine(AppContext.BaseDirectory, "Assets", fileName));
            if (!file.Exists)
            {
                throw new FileNotFoundException(fileName);
            }
            return new AssetFileDescriptor { FileDescriptor = new FileDescriptor(fileName), Length = file.Length };
        }
    }

    public class AssetFileDescriptor : Java.Lang.Object
    {
        public FileDescriptor FileDescriptor { get; internal set; }
        /// <summary>
        /// Always 0 in this stub, whereas on Android the value is where the asset starts inside the
        /// app's package file.
        /// </summary>
        public long StartOffset => 0;
        public long Length { get; internal set; }
    }
}
