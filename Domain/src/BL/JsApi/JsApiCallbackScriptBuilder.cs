/*
 * Turns an API response into JavaScript that reports the result to the page's NativeApi object.
 * Build joins guarded statements with no separator: a success or error call chosen by status, then
 * a finally call for either outcome, then a window.onload fallback to NativeApi.call. Every value
 * placed inside a quoted literal goes through EscapeForScript.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Core.Extensions;
using Newtonsoft.Json;

namespace Domain.BL.JsApi
{
    public class JsApiCallbackScriptBuilder
    {
        readonly Uri url;
        readonly IJsApiResponse response;
        readonly string callbackFunctionName;
        /// <summary>
        ///  コールバック用Scriptの作成
        /// </summary>
        /// <param name="url">URL Scheme Url</param>
        /// <param name="response">実行結果</param>
        /// <param name="callbackFunctionName">コールバック列</param>
        public JsApiCallbackScriptBuilder(Uri url, IJsApiResponse response, string callbackFunctionName)
        {
            this.url = url;
            this.response = response;
            // Null becomes empty and spaces are trimmed, so a blank name counts as no callback in
            // the later checks.
            this.callbackFunctionName = callbackFunctionName?.Trim() ?? string.Empty;
        }

        /// <summary>
        /// コールバック用スクリプト作成
        /// </summary>
        /// <returns></returns>
        public string Build()
        {
            var script = new StringBuilder();

            // Status must hold a value or .Value throws; JsApiController.ExecuteAsync fills a
            // missing status with Success before this runs.
            if (response.Status.Value == JsApiStatusCode.Success)
            {
                script.Append(BuildSuccessScript());
            }
            else
            {
                script.Append(BuildErrorScript());
            }

            script.Append(BuildFinallyScript());
            script.Append(BuildCallScript());

            return script.ToString();
        }

        /// <summary>
        /// 成功コールバック用Script作成
        /// </summary>
        /// <returns></returns>
        string BuildSuccessScript()
        {
            var strings = new List<string>()
            {
                $"'{EscapeForScript(url.AbsoluteUri)}'",
            };

            // Without a callback the call gets only the URL; with one it gets URL, name and
            // contents, e.g. NativeApi.success('<url>', 'cb', []).
            if (!callbackFunctionName.IsNullOrWhiteSpace())
            {
                strings.Add($"'{EscapeForScript(callbackFunctionName)}'");
                // Contents serialize to a JSON array, already a valid JavaScript expression, so
                // they are neither quoted nor escaped.
                strings.Add(JsonConvert.SerializeObject(response.Contents));
            }

            var outputStr = strings.JoinString(", ");

            var callFunctionScript = $"NativeApi.success({outputStr})";

            return BuildCallFunctionScript("NativeApi.success", callFunctionScript);
        }

        /// <summary>
        /// エラーコールバック用Script作成
        /// </summary>
        /// <returns></returns>
        string BuildErrorScript()
        {
            var message = "";

            // Only a JsApiErrorResponse carries a message; a plain JsApiResponse with an error
            // status, such as ParamError from a service, reports ''.
            if (response is JsApiErrorResponse error)
            {
                message = error.Message;
            }

            var callFunctionScript = $"NativeApi.error('{EscapeForScript(url.AbsoluteUri)}', {(int)response.Status.Value}, '{EscapeForScript(message)}')";

            return BuildCallFunctionScript("NativeApi.error", callFunctionScript);
        }

        /// <summary>
        /// JS内でのコールバックコール用Script作成
        /// </summary>
        /// <returns></returns>
        string BuildCallScript()
        {
            var strings = new List<string>() { ((int)response.Status.Value).ToString() };

            if (!callbackFunctionName.IsNullOrWhiteSpace())
            {
                strings.Add($"'{EscapeForScript(callbackFunctionName)}'");
                strings.Add(JsonConvert.SerializeObject(response.Contents));
            }

            var outputStr = strings.JoinString(", ");

            // Assigning window.onload replaces any earlier handler and defers the call until load;
            // it runs only when NativeApi.call exists and NativeApi.success does not, so a page
            // with a success function does not also receive call.
            return $"window.onload = function() {{ if(typeof NativeApi !== 'undefined') if (typeof NativeApi.call == 'function' && typeof NativeApi.success != 'function') {{ NativeApi.call({outputStr}); }} }}";
        }

        /// <summary>
        /// NativeAPI.finally実行判定用Script作成
        /// </summary>
        /// <returns></returns>
        string BuildFinallyScript()
        {
            var callFunctionScript = $"NativeApi.finally('{EscapeForScript(url.AbsoluteUri)}', {(int)response.Status.Value})";
            return BuildCallFunctionScript("NativeApi.finally", callFunctionScript);
        }

        /// <summary>
        /// 関数実行用Script作成
        /// </summary>
        /// <param name="functionName">メソッド名</param>
        /// <param name="callFunctionScript">実行メソッドスクリプト</param>
        /// <returns></returns>
        string BuildCallFunctionScript(string functionName, string callFunctionScript)
        {
            // The typeof guard makes a missing page function a no-op instead of a script error.
            return $"if (typeof {functionName} == 'function') {{ {callFunctionScript}; }}";
        }

        /// <summary>
        /// JS文字列リテラル用エスケープ
        /// </summary>
        /// <param name="value">対象文字列</param>
        /// <returns></returns>
        static string EscapeForScript(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            // Backslashes are doubled first so the ones added for quotes and line breaks are not
            // doubled again; a'b becomes a\'b.
            return value.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", "\\r").Replace("\n", "\\n");
        }
    }
}
