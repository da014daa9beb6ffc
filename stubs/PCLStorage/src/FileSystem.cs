// Stand-in for the PCLStorage library: the calls the program makes, over System.IO.
// LocalStorage is the "files" folder under the device's data folder ($DEVICE_DATA_DIR, default ./device-data).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace PCLStorage
{
    public enum CreationCollisionOption { GenerateUniqueName, ReplaceExisting, FailIfExists, OpenIfExists }

    public enum ExistenceCheckResult { NotFound, FileExists, FolderExists }

    public enum FileAccess { Read, ReadAndWrite }

    public interface IFile
    {
        string Name { get; }
        string Path { get; }
        Task<Stream> OpenAsync(FileAccess fileAccess, CancellationToken cancellationToken = default(CancellationToken));
        Task DeleteAsync(CancellationToken cancellationToken = default(CancellationToken));
    }

    public interface IFolder
    {
        string Name { get; }
        string Path { get; }
        Task<IFile> CreateFileAsync(string desiredName, CreationCollisionOption option, CancellationToken cancellationToken = default(CancellationToken));
        Task<IFolder> CreateFolderAsync(string desiredName, CreationCollisionOption option, CancellationToken cancellationToken = default(CancellationToken));
        Task<IFolder> GetFolderAsync(string name, CancellationToken cancellationToken = default(CancellationToken));
        Task<IList<IFile>> GetFilesAsync(CancellationToken cancellationToken = default(CancellationToken));
        Task<ExistenceCheckResult> CheckExistsAsync(string name, CancellationToken cancellationToken = default(CancellationToken));
    }

    public interface IFileSystem
    {
        IFolder LocalStorage { get; }
    }

    public static class FileSystem
    {
        public static IFileSystem Current { get; } = new DeviceFileSystem();

        class DeviceFileSystem : IFileSystem
        {
            public IFolder LocalStorage
            {
                get
                {
                    var data = Environment.GetEnvironmentVariable("DEVICE_DATA_DIR");
                    return new Folder(System.IO.Path.Combine(System.IO.Path.GetFullPath(string.IsNullOrEmpty(data) ? "device-data" : data), "files"));
                }
            }
        }
    }

    class Folder : IFolder
    {
        public Folder(string path)
        {
            // Creating the folder on construction differs from PCLStorage, whose folder object
            // only holds its path.
            Directory.CreateDirectory(path);
            Path = path;
        }

        public string Name => System.IO.Path.GetFileName(Path);

        public string Path { get; }

        public Task<IFile> CreateFileAsync(string desiredName, CreationCollisionOption option, CancellationToken cancellationToken = default(CancellationToken))
        {
            var path = System.IO.Path.Combine(Path, desiredName);
            if (File.Exists(path) && option == CreationCollisionOption.FailIfExists)
            {
                throw new IOException($"File already exists: {path}");
            }
            // GenerateUniqueName returns the existing file here, instead of making a new name as
            // PCLStorage does.
            if (!File.Exists(path) || option == CreationCollisionOption.ReplaceExisting)
            {
                File.WriteAllBytes(path, new byte[0]);
            }
            return Task.FromResult<IFile>(new FileEntry(path));
        }

        public Task<IFolder> CreateFolderAsync(string desiredName, CreationCollisionOption option, CancellationToken cancellationToken = default(CancellationToken))
        {
            // The collision option is ignored: an existing folder is reused, never replaced,
            // renamed or refused.
            return Task.FromResult<IFolder>(new Folder(System.IO.Path.Combine(Path, desiredName)));
        }

        public Task<IFolder> GetFolderAsync(string name, CancellationToken cancellationToken = default(CancellationToken))
        {
            var path = System.IO.Path.Combine(Path, name);
            if (!Directory.Exists(path))
            {
                throw new DirectoryNotFoundException(path);
            }
            return Task.FromResult<IFolder>(new Folder(path));
        }

        public Task<IList<IFile>> GetFilesAsync(CancellationToken cancellationToken = default(CancellationToken))
        {
            return Task.FromResult<IList<IFile>>(Directory.GetFiles(Path).Select(f => (IFile)new FileEntry(f)).ToList());
        }

        public Task<ExistenceCheckResult> CheckExistsAsync(string name, CancellationToken cancellationToken = default(CancellationToken))
        {
            var path = System.IO.Path.Combine(Path, name);
            return Task.FromResult(File.Exists(path) ? ExistenceCheckResult.FileExists
                : Directory.Exists(path) ? ExistenceCheckResult.FolderExists : ExistenceCheckResult.NotFound);
        }
    }

    class FileEntry : IFile
    {
        public FileEntry(string path)
        {
            Path = path;
        }

        public string Name => System.IO.Path.GetFileName(Path);

        public string Path { get; }

        public Task<Stream> OpenAsync(FileAccess fileAccess, CancellationToken cancellationToken = default(CancellationToken))
        {
            return Task.FromResult<Stream>(fileAccess == FileAccess.Read ? File.OpenRead(Path) : File.Open(Path, FileMode.Open, System.IO.FileAccess.ReadWrite));
        }

        public Task DeleteAsync(CancellationToken cancellationToken = default(CancellationToken))
        {
            File.Delete(Path);
            return Task.CompletedTask;
        }
    }

    public static class FileExtensions
    {
        public static Task<string> ReadAllTextAsync(this IFile file) => File.ReadAllTextAsync(file.Path);

        public static Task WriteAllTextAsync(this IFile file, string contents) => File.WriteAllTextAsync(file.Path, contents);
    }
}
