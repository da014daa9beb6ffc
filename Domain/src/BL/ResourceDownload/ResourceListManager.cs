/*
 * Keeps the category lists and the files on disk in step. Add and GetResourceInfo pass through to
 * the repository. Pruning walks every category list and keeps the records used inside the
 * retention window whose file still exists. It saves each list, deletes every file in the folder
 * that no kept record points to, and then installs the new lists. Clearing deletes the stored
 * lists and all files in each folder, then empties the lists in memory.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using Core.Extensions;
using PCLStorage;

namespace Domain.BL.ResourceDownload
{
	class ResourceListManager
	{
		public static readonly ResourceListManager Instance = new ResourceListManager();
		/// <summary>
		/// The window runs from 30 days before now to 2 days after it.
		/// </summary>
		const int StoragePeriodStartDay = -30;
		const int StoragePeriodEndDay = 2;

		private ResourceListManager() { }

		public async Task Add(ResourceKey key, ResourceInfo value)
		{
			await ResourceListRepository.Add(key, value);
		}

		public async Task<ResourceInfo> GetResourceInfo(ResourceKey key)
		{
			return await ResourceListRepository.GetResourceInfo(key);
		}

		/// <summary>
		/// 起動時のダウンロード本体以外の削除と、管理情報の削除
		/// </summary>
		public async Task RemoveFileIfNeeded()
		{
			var srcDic = await ResourceListRepository.GetResourcePreferences();
			var newDic = new Dictionary<string, ResourceList>();
			foreach (var kv in srcDic)
			{
				newDic[kv.Key] = await SaveAndRemoveIfNeededAndGetSaveList(kv.Value, kv.Value.FolderName);
			}

			ResourceListRepository.SetResourcePreferences(newDic);
		}

		/// <summary>
		/// 全て削除
		/// </summary>
		public async Task RemoveAllFile()
		{
			//	リソースリストの全部削除。
			await ResourceListPreferenceIO.Instance.RemoveAllAsync();

			//	リソースリストにあるもの全部削除する
			var resourceLists = await ResourceListRepository.GetResourcePreferences();
			// Only FolderName is used, so lists rebuilt empty after the stored ones were removed
			// still name each folder.
			foreach (var resourceList in resourceLists)
			{
				await RemoveAll(resourceList.Value.FolderName);
			}

			// The in-memory lists are emptied too, so no record of a deleted file is left.
			ResourceListRepository.SetResourcePreferences(new Dictionary<string, ResourceList>());
		}

		private async Task RemoveAll(string directoryName)
		{
			//	実際のfile一覧取得
			var onlyActualFileDictionary = await GetActualFileDictionary(directoryName);
			if (0 < onlyActualFileDictionary.Count)
			{
				await RemoveList(onlyActualFileDictionary);

				Resolver.Logging.Debug("ResourceDownload", "RemoveAll : " + onlyActualFileDictionary);
			}
		}

		/// <summary>
		/// 起動時リストをreloadして、保存しつつ削除
		/// </summary>
		private async Task<ResourceList> SaveAndRemoveIfNeededAndGetSaveList(ResourceList list, string folderName)
		{
			//	実際のfile一覧取得
			var onlyActualFileDictionary = await GetActualFileDictionary(folderName);

			// GetReloadList removes each kept record's path from the file map, so what is left has
			// no kept record. Example: files a and b exist, with records for a used 5 days ago and
			// c used 40 days ago. a is kept, c is dropped, and b is deleted.
			list.ReloadDictionary(GetReloadList(ref onlyActualFileDictionary, list));

			// The list is saved before the leftover files are deleted.
			await ResourceListPreferenceIO.Instance.SaveAsync(list, list.SaveKeyName);

			//	保存期間より古い/存在しない管理情報を削除
			//	List内容を更新し、Listはfile保存、実体は削除する

			if (0 < onlyActualFileDictionary.Count)
			{
				await RemoveList(onlyActualFileDictionary);
			}

			return list;
		}

		private async Task RemoveList(Dictionary<string, IFile> dictionary)
		{
			foreach (var file in dictionary.Values)
			{
				await file.DeleteAsync();

				Resolver.Logging.Debug("ResourceDownload", "RemoveList : " + file.Path);
			}
		}

		private async Task<Dictionary<string, IFile>> GetActualFileDictionary(string directoryName)
		{
			var rootFolder = FileSystem.Current.LocalStorage;
			// A missing folder is created, so a fresh install yields an empty file map.
			var actualFolder = await rootFolder.CheckExistsAsync(directoryName) == ExistenceCheckResult.FolderExists ?
				await rootFolder.GetFolderAsync(directoryName) : await rootFolder.CreateFolderAsync(directoryName, CreationCollisionOption.OpenIfExists);

			var actualFiles = await actualFolder.GetFilesAsync();
			// Keys are full file paths, compared with each record's SavePath, so the two must be
			// spelled alike.
			return actualFiles.ToSafeDictionary(f => f.Path);
		}

		private Dictionary<string, ResourceInfo> GetReloadList(ref Dictionary<string, IFile> onlyActualFileDictionary, ResourceList list)
		{
			var inPeriodKeyValues = GetInPeriodCollection(list);
			var newDic = new Dictionary<string, ResourceInfo>();

			foreach (var kv in inPeriodKeyValues)
			{
				// A record whose file is gone is dropped.
				if (!onlyActualFileDictionary.ContainsKey(kv.Value.SavePath))
				{
					Resolver.Logging.Debug("ResourceDownload", "actualFile Not Exists : " + kv.Key);
				}	//	存在しないダウンロードファイルの管理情報は削除
				else
				{
					onlyActualFileDictionary.Remove(kv.Value.SavePath);
					newDic.Add(kv.Key, kv.Value);

					Resolver.Logging.Debug("ResourceDownload", "actualFile & manageList Exists : " + kv.Value.SavePath);
				}
			}
			return newDic;
		}

		private IEnumerable<KeyValuePair<string, ResourceInfo>> GetInPeriodCollection(ResourceList list)
		{
			var savePeriodStartDate = DateTime.Now.AddDays(StoragePeriodStartDay);
			var savePeriodEndDate = DateTime.Now.AddDays(StoragePeriodEndDay);
			return list.SelectAvailable(savePeriodStartDate, savePeriodEndDate);
		}
	}
}
