namespace Domain.BL.LinkApi
{
    /// <summary>
    /// リンクAPIのステータス
    /// </summary>
    public enum LinkApiStatusCode
    {
        /// <summary>
        /// 正常終了時
        /// </summary>
        Success = 0,

        /// <summary>
        /// リンク解析に失敗した場合
        /// </summary>
        Error = 1,
    }
}
