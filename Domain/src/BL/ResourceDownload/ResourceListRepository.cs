/*
 * Static in-memory cache of category lists, keyed by folder name. A lookup takes the category from
 * the key and loads that list from ResourceListPreferenceIO on first use, or starts an empty one
 * when nothing is stored, then caches it. Add changes only the cached list; lists reach storage
 * when pruning saves them. Only the bgm, se and voice categories exist, and any other throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Domain.BL.ResourceDownload
{
	static class ResourceListRepository
	{
		/// <summary>
		/// Holds one list per category folder; RemoveFileIfNeeded replaces it through
		/// SetResourcePreferences.
		/// </summary>
		static Dictionary<string, ResourceList> ResourcePreferences { get; set; } = new Dictionary<string, ResourceList>();

		public static async Task Add(ResourceKey key, ResourceInfo value)
		{
			var resourceList = await GetResourceListAsync(key);
			resourceList?.Add(key, value);
		}

		public static async Task<ResourceInfo> GetResourceInfo(ResourceKey key)
		{
			var resourceList = await GetResourceListAsync(key);
			return resourceList?.Get(key);
		}

		private static async Task<ResourceList> GetResourceListAsync(ResourceKey key)
		{
			// For key "se/click" the cache is looked up under "se".
			if (ResourcePreferences.TryGetValue(key.CategoryKey, out ResourceList resourceList))
				return resourceList;

			resourceList = await ResolveAsync(key);
			ResourcePreferences[key.CategoryKey] = resourceList;
			return resourceList;
		}

		static async Task<ResourceList> ResolveAsync(ResourceKey key)
		{
			foreach (var setting in resourceSettingList)
			{
				if (setting.FolderName == key.CategoryKey)
				{
					return await GetResult(setting);
				}
			}

			// A key under an unknown folder, such as "bg/x", ends here.
			throw new System.InvalidOperationException($"Invalid key! key=[{key.CategoryKey}]");
		}

		static async Task<ResourceList> GetResult(ResourceListSetting setting)
		{
			var resourceList = await ResourceListPreferenceIO.Instance.ResolveAsync(setting.PreferenceFileName);
			if (resourceList == null)
			{
				resourceList = new ResourceList();
				resourceList.SetResourceListSetting(setting);
			}

			return resourceList;
		}
		public static async Task<Dictionary<string, ResourceList>> GetResourcePreferences()
		{
			// Entries are stored only under configured folder names, so a count of three means
			// every category is loaded.
			if (ResourcePreferences.Count >= resourceSettingList.Count)
				return ResourcePreferences;

			//  不足分取得し直す
			foreach (var setting in resourceSettingList)
			{
				if (!ResourcePreferences.TryGetValue(setting.FolderName, out ResourceList resourceList))
				{
					resourceList = await GetResult(setting);
					ResourcePreferences[setting.FolderName] = resourceList;
				}
			}

			return ResourcePreferences;
		}

		public static void SetResourcePreferences(Dictionary<string, ResourceList> resourcePreferences)
		{
			// Replaces the map itself, so a map returned earlier by GetResourcePreferences no
			// longer reflects later loads.
			ResourcePreferences = resourcePreferences;
		}


		/// <summary>
		/// One list per sound folder that ResourceLoader downloads into.
		/// </summary>
		static List<ResourceListSetting> resourceSettingList = new List<ResourceListSetting>
		{
			new ResourceListSetting("ResourceListBgm", "bgm"),
			new ResourceListSetting("ResourceListSe", "se"),
			new ResourceListSetting("ResourceListVoice", "voice"),
		};
	}

	/// <summary>
	/// Pairs a list's preference file name with its folder name.
	/// </summary>
	class ResourceListSetting
	{
		public string PreferenceFileName { get; }
		public string FolderName { get; }

		public ResourceListSetting(string fileName, string folderName)
		{
			PreferenceFileName = fileName;
			FolderName = folderName;
		}
	}
}
