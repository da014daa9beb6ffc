/*
 * Turns a finished link-API response into a JavaScript snippet that reports the outcome to a
 * page-side NativeApi object. Build emits three parts in order: first a guarded success or error
 * call, chosen by the response status, then a guarded finally call, and last a fallback
 * NativeApi.call that runs only when the page defines call but not success. Every string argument
 * goes through JsonConvert, so it lands in the script as a quoted, escaped JavaScript literal.
 * Each fragment is a complete if-block, so they concatenate without separators.
 */
namespace Domain.BL.LinkApi
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    using Core.Extensions;

    using Newtonsoft.Json;

    public class LinkApiCallbackScriptBuilder
    {
        readonly Uri url;
        readonly ILinkApiResponse response;
        readonly string callbackFunctionName;

        public LinkApiCallbackScriptBuilder(Uri url, ILinkApiResponse response, string callbackFunctionName)
        {
            this.url = url;
            this.response = response;
            // A null name becomes empty and surrounding spaces are dropped, so a blank name later
            // means only the URL is passed to success.
            this.callbackFunctionName = callbackFunctionName?.Trim() ?? string.Empty;
        }

        public string Build()
        {
            var sb = new StringBuilder();
            // response.Status must have a value here, since .Value on an empty nullable throws;
            // LinkApiController.ExecuteAsync fills it in before returning. Any status other than
            // Success, not only Error, takes the error branch.
            if (response.Status.Value == LinkApiStatusCode.Success) sb.Append(BuildSuccessScript());
            else sb.Append(BuildErrorScript());

            sb.Append(BuildFinallyScript());
            sb.Append(BuildCallScript());
            return sb.ToString();
        }

        string BuildSuccessScript()
        {
            // The URL always comes first; callback name and contents are appended only for a
            // non-blank name. For example, name "cb" with empty Contents gives the arguments
            // "<url>", "cb", [] inside the typeof guard.
            var queryList = new List<string>
            {
                JsonConvert.SerializeObject(url.AbsoluteUri)
            };
            if (!callbackFunctionName.IsNullOrWhiteSpace())
            {
                queryList.Add(JsonConvert.SerializeObject(callbackFunctionName));
                queryList.Add(JsonConvert.SerializeObject(response.Contents));
            }
            var query = queryList.JoinString(", ");
            string script = $"NativeApi.success({query})";
            return BuildCallFunctionScript("NativeApi.success", script);
        }

        string BuildErrorScript()
        {
            // Only LinkApiErrorResponse carries a message; any other response type with a
            // non-success status reports an empty string.
            string errorMessage = "";
            var errorResponse = response as LinkApiErrorResponse;
            if (errorResponse != null)
            {
                errorMessage = errorResponse.Message;
            }
            var script = $"NativeApi.error({JsonConvert.SerializeObject(url.AbsoluteUri)}, {(int)response.Status.Value}, {JsonConvert.SerializeObject(errorMessage)})";
            return BuildCallFunctionScript("NativeApi.error", script);
        }

        string BuildCallScript()
        {
            // The status is passed as its integer enum value, unquoted, ahead of the optional name
            // and contents.
            var queryList = new List<string>
            {
                ((int)response.Status.Value).ToString()
            };
            if (!callbackFunctionName.IsNullOrWhiteSpace())
            {
                queryList.Add(JsonConvert.SerializeObject(callbackFunctionName));
                queryList.Add(JsonConvert.SerializeObject(response.Contents));
            }
            var query = queryList.JoinString(", ");
            return $"if (typeof NativeApi.call == 'function' && typeof NativeApi.success != 'function') {{ NativeApi.call({query}); }}";
        }

        string BuildFinallyScript()
        {
            string script = $"NativeApi.finally({JsonConvert.SerializeObject(url.AbsoluteUri)}, {(int)response.Status.Value})";
            return BuildCallFunctionScript("NativeApi.finally", script);
        }

        string BuildCallFunctionScript(string functionName, string callFunctionScript)
        {
            return $"if (typeof {functionName} == 'function') {{ {callFunctionScript}; }}";
        }
    }
}
