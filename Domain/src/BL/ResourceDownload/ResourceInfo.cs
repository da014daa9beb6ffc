/*
 * Management record for one downloaded file, stored as JSON: key, save path, version and last use
 * date. It checks for a version change and for a use date inside a retention window.
 */
using System;

using Newtonsoft.Json;

namespace Domain.BL.ResourceDownload
{
	/// <summary>
	/// ResourceKeyの管理情報
	/// </summary>
	class ResourceInfo
	{
		[JsonProperty("SaveFileKeyName")]
		public ResourceKey SaveFileKeyName { get; }

		/// <summary>
		/// ダウンロードした場所
		/// </summary>
		[JsonProperty("SavePath")]
		public string SavePath { get; }

		/// <summary>
		/// バージョン情報
		/// </summary>
		[JsonProperty("Version")]
		public long Version { get; set; }

		/// <summary>
		/// 利用日時
		/// </summary>
		[JsonProperty("UseDate")]
		public DateTime UseDate { get; set; } = DateTime.Now;

		public ResourceInfo(ResourceKey saveFileKeyName, string savePath)
		{
			SaveFileKeyName = saveFileKeyName;
			SavePath = savePath;
		}

		/// <summary>
		/// リモートとバージョンが異なる場合はTrue
		/// </summary>
		public bool IsNew(long version)
		{
			//	こっちがローカル、あっちがリモート
			return Version != version;
		}

		public bool IsAvailable(DateTime savePeriodStartDate, DateTime savePeriodEndDate)
		{
			// Both bounds are exclusive. With a window from 30 days ago to 2 days ahead, a file
			// last used 31 days ago is not available.
			return savePeriodStartDate < UseDate && UseDate < savePeriodEndDate;
		}
	}
}
