/*
 * Exception that carries a JsApiStatusCode, which JsApiController.ExecuteAsync copies into the
 * error response it returns.
 */
using System;

namespace Domain.BL.JsApi
{
    class JsApiException : Exception
    {
        /// <summary>
        /// Error unless a constructor is given another status.
        /// </summary>
        public JsApiStatusCode Status {get;} = JsApiStatusCode.Error;

        public JsApiException(string message, JsApiStatusCode status = JsApiStatusCode.Error)
            : base(message)
        {
            Status = status;
        }

        public JsApiException(string message, Exception innerException, JsApiStatusCode status = JsApiStatusCode.Error)
            :base(message, innerException)
        {
            Status = status;
        }
    }
}
