/*
 * Holds one category's records plus the preference file name and folder name it belongs to,
 * serialized as JSON. The private dictionary is still written and read because it carries
 * JsonProperty. Records are keyed by the ResourceKey's full string, such as "se/click".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace Domain.BL.ResourceDownload
{
	class ResourceList
	{
		[JsonProperty("SaveKeyName")]
		public string SaveKeyName { get; set; }

		[JsonProperty("FolderName")]
		public string FolderName { get; set; }

		[JsonProperty("ResourceDictionary")]
		Dictionary<string, ResourceInfo> ResourceDictionary { get; set; } = new Dictionary<string, ResourceInfo>();

		public ResourceList()
		{
		}

		public void SetResourceListSetting(ResourceListSetting setting)
		{
			SaveKeyName = setting.PreferenceFileName;
			FolderName = setting.FolderName;
		}

		public void Add(ResourceKey key, ResourceInfo resourceInfo)
		{
			// A second record under the same key replaces the first.
			ResourceDictionary[key.Key] = resourceInfo;
		}

		public ResourceInfo Get(ResourceKey key)
		{
			if (ResourceDictionary.TryGetValue(key.Key, out ResourceInfo info))
				return info;
			// Callers treat null as no record.
			return null;
		}

		public Dictionary<string, ResourceInfo>.KeyCollection GetKeyCollection()
		{
			return ResourceDictionary.Keys;
		}
		public void Remove(ResourceKey key)
		{
			ResourceDictionary.Remove(key.Key);
		}

		public void ReloadDictionary(Dictionary<string, ResourceInfo> dictionary)
		{
			ResourceDictionary = dictionary;
		}

		public IEnumerable<KeyValuePair<string, ResourceInfo>> SelectAvailable(DateTime savePeriodStartDate, DateTime savePeriodEndDate)
		{
			// Lazy: the filter runs when the result is enumerated, against the dictionary held at
			// the time of this call.
			return ResourceDictionary.Where(kv => kv.Value.IsAvailable(savePeriodStartDate, savePeriodEndDate));
		}
	}
}
