/*
 * JsApiResponse type for cache-clear replies, adding no members of its own.
 */
using Domain.BL.JsApi;

namespace Domain.BL.Cache
{
    /// <summary>
    /// キャッシュクリア時レスポンスクラス
    /// </summary>
    public class CacheClearResponse : JsApiResponse
    {
        public CacheClearResponse() { }
    }

}
