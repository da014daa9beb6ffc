/*
 * Pairs a download setting with the resource status that decides how players play it.
 */
namespace Domain.BL.ResourceDownload
{
	public class DownloadResult
	{
		public ResourceStatus Status { get; }
		public IDownloadSetting Setting { get; }

		public DownloadResult(IDownloadSetting setting, ResourceStatus status)
		{
			Setting = setting;
			Status = status;
		}
	}
}
