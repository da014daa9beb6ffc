using Core.Net;
using System.Threading.Tasks;

namespace Domain.BL.ResourceDownload
{
    /// <summary>
    /// バンドルしたリソースで足りない場合にダウンロード・展開する。
    /// </summary>
    public interface IResourceDownload
    {
        /// <summary>
        /// 必要があればダウンロードし、解凍、展開する
        /// </summary>
        /// <returns>ダウンロードの結果</returns>
        Task<DownloadResultStatus> DownloadIfNeededWhenOnlyDownload();

        /// <summary>
        /// 使用時にリソースが無ければダウンロードする
        /// </summary>
        /// <returns>ダウンロードの結果</returns>
        Task<DownloadResultStatus> DownloadIfNeededWhenUse();
    }
}
