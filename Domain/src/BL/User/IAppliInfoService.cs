using System;

namespace Domain.BL.User
{
    /// <summary>
    /// アプリケーションの情報用
    /// </summary>
    public interface IAppliInfoService
    {
        /// <summary>
        /// バージョン情報を取得する
        /// </summary>
        Version Version { get; }

        /// <summary>
        /// アプリケーションのActive状態
        /// </summary>
        bool IsActive { get; set; }
    }
}
