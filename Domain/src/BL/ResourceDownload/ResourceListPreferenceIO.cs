/*
 * Singleton store that reads and writes ResourceList objects by file name through
 * BasePreferenceIO's generic methods.
 */
using System;
using System.Threading.Tasks;
using Domain.BL.Preference;
using PCLStorage;

namespace Domain.BL.ResourceDownload
{
	/// <summary>
	/// Stores each resource list as a preference file under the "ResourceList" folder.
	/// </summary>
	class ResourceListPreferenceIO : BasePreferenceIO
	{
		/// <summary>
		/// The private constructor makes this the only instance.
		/// </summary>
		public static readonly ResourceListPreferenceIO Instance = new ResourceListPreferenceIO();

		protected override string FolderName { get; } = "ResourceList";
		protected override IFolder RootFolder { get; set; }

		private ResourceListPreferenceIO() {}
		
		public async Task<ResourceList> ResolveAsync(string fileName)
		{
			// Fixes the type argument to ResourceList; the file name picks which list is read.
			return await this.ResolveAsync<ResourceList>(fileName);
		}

		public async Task SaveAsync(ResourceList obj, string fileName)
		{
			await this.SaveAsync<ResourceList>(obj, fileName);
		}
	}
}
