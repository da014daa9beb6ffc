using System;
using System.Net.Http;
using System.Threading.Tasks;
using Core.Net;

namespace Domain.BL.ResourceDownload
{
	public class ResourceLoader
	{
		public string FileName { get; }
		public IDownloadSetting Setting { get; }

		public ResourceLoader(string fileName, string resourceType, string fileNameExtension)
		{
			FileName = fileName;
			// Version is always 0, so version checks never force a fresh download for these
			// resources.
			Setting = new DownloadSetting($"{ Resolver.AppConfig.ResourceDownloadUrl}{resourceType}/{fileName}.{fileNameExtension}", 0);
		}

		public async Task<DownloadResultStatus> GetDownloadResultStatus()
		{
			// Holds the resource info lock, as the page's downloads do, so a prune or cache clear
			// never runs over the lists while this one reads or adds a record.
			using (await ResourceInfoIO.LockAsync())
			{
				var resourceDownload = await ResourceDownloadRegistry.Resolve(Setting);
				// Uses the reuse-if-present path, so a cached file is never re-checked against the
				// server.
				return await resourceDownload.DownloadIfNeededWhenUse();
			}
		}
	}
}
