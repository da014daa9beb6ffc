// Stand-in for Mono.Android's Java.IO: files on the device's disk.
using System.IO;

namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        public File(string path)
        {
            AbsolutePath = Path.GetFullPath(path);
        }

        public string AbsolutePath { get; }

        public bool Exists() => System.IO.File.Exists(AbsolutePath) || Directory.Exists(AbsolutePath);

        /// <summary>
        /// Unlike Java's mkdir, this also creates missing parent folders and gives true even when
        /// the folder already existed.
        /// </summary>
        public bool Mkdir()
        {
            Directory.CreateDirectory(AbsolutePath);
            return true;
        }
    }

    public class FileDescriptor : Java.Lang.Object
    {
        internal FileDescriptor(string name)
        {
            Name = name;
        }

        internal string Name { get; }
    }

    public class FileNotFoundException : System.Exception
    {
        public FileNotFoundException(string message) : base(message)
        {
        }
    }
}
