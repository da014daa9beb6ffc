/*
 * Default response type: status plus a list of contents that the reply script serializes as a JSON
 * array.
 */
using System;
using System.Collections.Generic;

namespace Domain.BL.JsApi
{
    public class JsApiResponse : IJsApiResponse
    {
        public static JsApiResponse CreateSuccess() => CreateWithStatus(JsApiStatusCode.Success);

        public static JsApiResponse CreateWithStatus(JsApiStatusCode status)
        {
            return new JsApiResponse()
            {
                Status = status,
            };
        }

        /// <summary>
        /// A new instance already reads Success, so services can return it without setting Status.
        /// </summary>
        public JsApiStatusCode? Status { get; set; } = JsApiStatusCode.Success;

        public List<Object> Contents { get; set; } = new List<object>();
    }
}
