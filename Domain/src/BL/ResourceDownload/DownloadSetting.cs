/*
 * Derives every name and path of a downloadable file from its URL and a version.
 */
using System;
using System.Collections.Generic;

namespace Domain.BL.ResourceDownload
{
	class DownloadSetting : IDownloadSetting
	{
		private string lastDirectoryName;

		public Uri DownloadPath { get; }
		public string FileName { get; }
		public ResourceKey SaveFileKeyName { get; }
		public string SaveDirectoryName { get; }
		public long Version { get; }
		public string SavePath { get; }

		public string ResourceName { get; }
		public string FileNameExtension { get; }

		public DownloadSetting(string downloadFilePath, long version)
		{
			lastDirectoryName = System.IO.Path.GetFileName(System.IO.Path.GetDirectoryName(downloadFilePath));
			DownloadPath = new Uri(downloadFilePath);
			FileName = System.IO.Path.GetFileName(DownloadPath.LocalPath);
			ResourceName = System.IO.Path.GetFileNameWithoutExtension(downloadFilePath);
			// The path must have an extension: Remove(0, 1) drops the dot and throws on an empty
			// one.
			FileNameExtension = System.IO.Path.GetExtension(downloadFilePath).Remove(0, 1);
			SaveFileKeyName = new ResourceKey($"{lastDirectoryName}/{ResourceName}");
			SaveDirectoryName = lastDirectoryName;
			Version = version;
			SavePath = $"{PCLStorage.FileSystem.Current.LocalStorage.Path}/{lastDirectoryName}/{FileName}";
		}
	}
}
