/*
 * Reads and writes JSON-serialized objects as files in a per-subclass folder of PCLStorage local
 * storage. The folder is created on first use and cached in RootFolder. Resolving a missing file
 * creates it empty, and empty text deserializes to null, which ResolveOrNewIfNotExist replaces
 * with a new T. Saving overwrites the whole file.
 */
namespace Domain.BL.Preference
{
    using System.Threading.Tasks;
    using System.Linq;
    using PCLStorage;

    using Newtonsoft.Json;

    public abstract class BasePreferenceIO
    {

        protected abstract string FolderName
        {
            get;
        }

        protected abstract IFolder RootFolder
        {
            get;
            set;
        }

        public async Task RemoveAllAsync()
        {
            // Deletes every file in the folder concurrently; the folder itself remains.
            var existFiles = await (await GetRootFolder()).GetFilesAsync();
            if (existFiles.Count <= 0) return;
            await Task.WhenAll(existFiles.Select(file => file.DeleteAsync()));
        }

        protected async Task<T> ResolveAsync<T>(string fileName)
        {
            // OpenIfExists creates the file when it is missing, so a first read leaves an empty
            // file behind and returns null.
            var file = await GetFile(CreationCollisionOption.OpenIfExists, fileName);

            var content = await file.ReadAllTextAsync();
            return JsonConvert.DeserializeObject<T>(content);
        }

        protected async Task<T> ResolveOrNewIfNotExist<T>(string fileName) where T : new()
        {
            var existing = await ResolveAsync<T>(fileName);
            if (existing != null) return existing;

            return new T();
        }

        protected async Task SaveAsync<T>(T obj, string fileName) =>
            await (await GetFile(CreationCollisionOption.ReplaceExisting, fileName)).WriteAllTextAsync(JsonConvert.SerializeObject(obj));

        async Task<IFile> GetFile(CreationCollisionOption option, string fileName)
            => await (await GetRootFolder()).CreateFileAsync(fileName, option);

        async Task<IFolder> GetRootFolder()
        {
            // Only the first call creates or opens the folder; later calls reuse the cached
            // instance.
            if (RootFolder == null)
            {
                RootFolder = await FileSystem.Current.LocalStorage.CreateFolderAsync(
                    FolderName,
                    CreationCollisionOption.OpenIfExists);
            }
            return RootFolder;
        }
    }
}
