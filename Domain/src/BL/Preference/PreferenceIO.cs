/*
 * Singleton preference store over the Preference folder that takes each file name from the type's
 * PreferenceAttribute. Its public generic methods hide the base ones and add only this file-name
 * lookup, so PopupShow, for example, lives in a file named PopupShow.
 */
namespace Domain.BL.Preference
{
    using System;
    using PCLStorage;
    using System.Reflection;

    using System.Threading.Tasks;

    using Core.Extensions;

    public class PreferenceIO : BasePreferenceIO
    {
        public static readonly PreferenceIO Instance = new PreferenceIO();

        protected override IFolder RootFolder { get; set; }
        protected override string FolderName { get; } = "Preference";

        private PreferenceIO()
        {
        }

        public new async Task<T> ResolveAsync<T>() where T : IPreference<T>
        {
            return await base.ResolveAsync<T>(GetFileName<T>());
        }

        public new async Task<T> ResolveOrNewIfNotExist<T>() where T : IPreference<T>, new()
        {
            return await base.ResolveOrNewIfNotExist<T>(GetFileName<T>());
        }

        public new async Task SaveAsync<T>(T obj) where T : IPreference<T>
        {
            // Calls the protected two-argument base overload, not itself.
            await SaveAsync(obj, GetFileName<T>());
        }

        string GetFileName<T>() where T : IPreference<T>
        {
            var attr = typeof(T).GetAttribute<PreferenceAttribute>();
            if (attr != null)
            {
                return attr.FileName;
            }
            // A type without the attribute fails on every read and write, before any file is
            // touched.
            throw new InvalidOperationException($"PreferenceAttribute is neccessary! ClassName=[{typeof(T).GetTypeInfo().FullName}]");
        }
    }
}
