namespace Domain.BL.JsApi
{
    /// <summary>
    /// JS Api コールバックのステータスコード
    /// </summary>
    public enum JsApiStatusCode
    {
        /// <summary>
        /// 正常終了時
        /// </summary>
        Success = 0,

        /// <summary>
        /// エラー発生時
        /// </summary>
        Error = 1,

        /// <summary>
        /// _CLASSでのクラス対象が見つからない場合
        /// </summary>
        ClassNotFoundError = 101,

        /// <summary>
        /// パラメータの形式、または必須元値が見つからない場合
        /// </summary>
        ParamError = 201,
    }
}
