/*
 * Static gateway to management records and to an async lock. The static constructor runs on first
 * use of the class and hooks two events, each handled under that lock: sleep prunes the lists, and
 * a cache clear deletes everything. Resolve and SaveInfo take no lock, so callers hold LockAsync
 * around them.
 */
using System;
using System.Threading.Tasks;

using Core.Async;

using Newtonsoft.Json;

using PCLStorage;

namespace Domain.BL.ResourceDownload
{
	static class ResourceInfoIO
	{
		private static readonly AsyncLock lockObj = new AsyncLock();

		public static async Task<IDisposable> LockAsync()
		{
			return await lockObj.LockAsync();
		}

		static ResourceInfoIO()
		{
			Resolver.Sleep += (s, e) => ActionExecutor.ExecuteTask(() => ReloadManageFile());

			Resolver.CacheCleared += (s, e) => ActionExecutor.ExecuteTask(() => RemoveAllFile());
		}

		public static async Task<ResourceInfo> Resolve(ResourceKey saveFileKeyName)
		{
			return await ResourceListManager.Instance.GetResourceInfo(saveFileKeyName);
		}

		public static async Task SaveInfo(ResourceInfo resourceInfo)
		{
			// Every save counts as a use, which keeps the record inside the retention window.
			resourceInfo.UseDate = DateTime.Now;

			await ResourceListManager.Instance.Add(resourceInfo.SaveFileKeyName, resourceInfo);
		}

		public static async Task ReloadManageFile()
		{
			using (await LockAsync())
			{
				await ResourceListManager.Instance.RemoveFileIfNeeded();
			}
		}

		public static async Task RemoveAllFile()
		{
			using (await LockAsync())
			{
				await ResourceListManager.Instance.RemoveAllFile();
			}

		}
	}
}
