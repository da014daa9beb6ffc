/*
 * Decides for each file whether to download it again or reuse the saved copy. Resolve caches one
 * storage folder per save directory in a singleton map, creating the folder on first use, and
 * wraps it with the setting in a ResourceDownload. Each check first loads the file's management
 * record. It downloads when there is no record or the saved file is missing, and otherwise
 * refreshes the record's use date. A successful download stores a new record.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Core.Net;
using PCLStorage;

namespace Domain.BL.ResourceDownload
{
	public class ResourceDownloadRegistry
	{
		public static readonly ResourceDownloadRegistry Instance = new ResourceDownloadRegistry();

		private readonly IDictionary<string, IFolder> map = new Dictionary<string, IFolder>();

		private ResourceDownloadRegistry() { }

		public static async Task<IResourceDownload> Resolve(IDownloadSetting setting)
		{
			if (!Instance.map.TryGetValue(setting.SaveDirectoryName, out IFolder saveFolder))
			{
				saveFolder = await FileSystem.Current.LocalStorage.CreateFolderAsync(setting.SaveDirectoryName, CreationCollisionOption.OpenIfExists);
				Instance.map[setting.SaveDirectoryName] = saveFolder;
			}

			return new ResourceDownload(setting, saveFolder);
		}

		class ResourceDownload : IResourceDownload
		{
			IDownloadSetting setting;
			/// <summary>
			/// Set by ExistsManagementFile and read by the later steps, so that check must run
			/// first.
			/// </summary>
			ResourceInfo managementResourceInfo;
			readonly IFolder saveFolder;

			public ResourceDownload(IDownloadSetting setting, IFolder saveFolder)
			{
				this.setting = setting;
				this.saveFolder = saveFolder;
			}

			public async Task<DownloadResultStatus> DownloadIfNeededWhenOnlyDownload()
			{
				if (!await ExistsManagementFile())
					return await Download();

				// Only this path compares versions: a record for version 3 checked against a
				// setting for 0 counts as new and forces a download.
				if (managementResourceInfo.IsNew(setting.Version))
					return await Download();

				return await DownloadIfNeededCheckActualFileOrSaveResourceInfo();
			}
			public async Task<DownloadResultStatus> DownloadIfNeededWhenUse()
			{
				if (!await ExistsManagementFile())
					return await Download();

				return await DownloadIfNeededCheckActualFileOrSaveResourceInfo();
			}

			private async Task<DownloadResultStatus> DownloadIfNeededCheckActualFileOrSaveResourceInfo()
			{
				if (!await ExistsActualFile())
					return await Download();

				//  アクセス日時更新
				await ResourceInfoIO.SaveInfo(managementResourceInfo);

				return DownloadResultStatus.Success;
			}

			/// <summary>
			/// 既存も含めてダウンロード
			/// </summary>
			private async Task<DownloadResultStatus> Download()
			{
				// Any existing file is overwritten. On failure no record is written, so the old
				// record stays as it was.
				var resultStatus = await new DownloadClient().DownloadFile(setting.DownloadPath, saveFolder, setting.FileName);
				if (resultStatus.Equals(DownloadResultStatus.Success))
				{
					await ResourceInfoIO.SaveInfo(new ResourceInfo(setting.SaveFileKeyName, setting.SavePath) { Version = setting.Version });
				}

				return resultStatus;
			}

			private async Task<bool> ExistsManagementFile()
			{
				//  管理リストからResourceInfoを見つける
				managementResourceInfo = await ResourceInfoIO.Resolve(setting.SaveFileKeyName);
				if (managementResourceInfo == null)
					return false;

				return true;
			}
			private async Task<bool> ExistsActualFile()
			{
				//  実際のファイルがあるか確認
				var fileExistCheckResult = await saveFolder.CheckExistsAsync(setting.FileName);
				// Anything but FileExists, such as a folder of that name, counts as missing.
				if (!fileExistCheckResult.Equals(ExistenceCheckResult.FileExists))
					return false;

				return true;
			}
		}
	}
}
