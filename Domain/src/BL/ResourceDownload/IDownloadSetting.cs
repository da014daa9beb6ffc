/*
 * Describes one downloadable resource. It gives the source URI, where and under which names the
 * resource is saved and unpacked, and its file extension. Version is the value that changes when
 * the stored copy must be replaced.
 */
using System;

namespace Domain.BL.ResourceDownload
{
    /// <summary>
    /// OSによってIFに違いがないことを確認して使いまわせるように共通化
    /// </summary>
    public interface IDownloadSetting
    {
        /// <summary>
        /// リソースのURL
        /// </summary>
        Uri DownloadPath { get; }

        /// <summary>
        /// 指定された解凍先ディレクトリ名を返す
        /// </summary>
        string SaveDirectoryName { get; }

        /// <summary>
        /// 管理バージョン
        /// 更新してリソースを入れ替える場合は異なるバージョンを入れて更新する
        /// </summary>
        long Version { get; }

        /// <summary>
        /// Typed ResourceKey for the saved file entry, kept apart from the plain FileName string.
        /// </summary>
        ResourceKey SaveFileKeyName { get; }

        /// <summary>
        /// 作りたいファイル名を指定
        /// </summary>
        string FileName { get; }

        /// <summary>
        /// 解凍リソースの名前 アルバム名などリソースを特定できるものを入れてリソースを特定する
        /// </summary>
        string ResourceName { get; }

        /// <summary>
        /// Location on the device where the resource is stored.
        /// </summary>
        string SavePath { get; }

        /// <summary>
        /// ダウンロードファイルの拡張子
        /// </summary>
        string FileNameExtension { get; }
    }
}
