/*
 * Reply to a JS API call. Status is nullable, so null means no status has been assigned yet;
 * Contents holds the returned values.
 */
using System.Collections.Generic;

namespace Domain.BL.JsApi
{
    public interface IJsApiResponse
    {
        /// <summary>
        /// ステータス
        /// </summary>
        JsApiStatusCode? Status { get; set; }

        /// <summary>
        /// 返却パラメータ
        /// </summary>
        List<object> Contents { get; set; }
    }
}
