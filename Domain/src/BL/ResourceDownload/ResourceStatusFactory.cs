/*
 * Maps a download outcome to a play mode: Success plays the saved file, NotFound plays nothing,
 * and anything else tries streaming.
 */
using Core.Net;

namespace Domain.BL.ResourceDownload
{
	class ResourceStatusFactory
	{
		public ResourceStatus Create(string resourceName, DownloadResultStatus status)
		{
			if (status.Equals(DownloadResultStatus.Success))
				return ResourceStatus.Download;
			if (status.Equals(DownloadResultStatus.NotFound))
				return ResourceStatus.FileNotFound;
			return ResourceStatus.TryStreaming;
		}
	}
}
