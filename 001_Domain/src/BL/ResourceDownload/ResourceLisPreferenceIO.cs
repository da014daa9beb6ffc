using System;
using System.Threading.Tasks;
using Domain.BL.Preference;
using PCLStorage;

namespace Domain.BL.ResourceDownload
{
	/// <summary>
	/// Stores each resource list as a preference file under the "ResourceList" folder.
	/// </summary>
	class ResourceLisPreferenceIO : BasePreferenceIO
	{
		public static readonly ResourceLisPreferenceIO Instance = new ResourceLisPreferenceIO();

		protected override string FolderName { get; } = "ResourceList";
		protected override IFolder RootFolder { get; set; }

		private ResourceLisPreferenceIO() {}
		
		public async Task<ResourceList> ResolveAsync(string fileName)
		{
			return await this.ResolveAsync<ResourceList>(fileName);
		}

		public async Task SaveAsync(ResourceList obj, string fileName)
		{
			await this.SaveAsync<ResourceList>(obj, fileName);
		}
	}
}
