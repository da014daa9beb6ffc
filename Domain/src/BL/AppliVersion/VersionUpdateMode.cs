namespace Domain.BL.AppliVersion
{
    /// <summary>
    /// バージョンアップのモードを表す
    /// </summary>
    public enum VersionUpdateMode
    {
        /// <summary>
        /// 自動更新モード
        /// </summary>
        Automatic = 1,

        /// <summary>
        /// 手動更新モード
        /// </summary>
        Manual = 2,

        /// <summary>
        /// 更新なし
        /// </summary>
        NoUpdate = 99,

        /// <summary>
        /// Forcing.
        /// </summary>
        Force = Automatic,

        /// <summary>
        /// Optional.
        /// </summary>
        Optional = Manual,
    }
}
