namespace Domain.BL.SettingsApplication
{
    /// <summary>
    /// 設定アプリのハンドラ
    /// </summary>
    public interface ILaunchSettings
    {
        /// <summary>
        /// 設定アプリを起動出来るかどうかのチェック
        /// </summary>
        bool CanLaunchSettings();

        /// <summary>
        /// 設定アプリに遷移する。
        /// </summary>
        void OpenSettings();
    }
}
