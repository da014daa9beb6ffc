/*
 * Key in "folder/name" form: "se/click" gives CategoryKey "se", and a key without a slash throws.
 */
using System;

namespace Domain.BL.ResourceDownload
{
	public class ResourceKey
	{
		public string Key { get; }
		public string CategoryKey { get; }
		public ResourceKey(string key)
		{
			Key = key;
			CategoryKey = key.Substring(0, key.IndexOf("/"));
		}
	}
}
