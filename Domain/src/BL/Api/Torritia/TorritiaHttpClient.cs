/*
 * HTTP client for the torritia API that can return its result from the normal response body or
 * from the query of a redirect target. RequestAsStringAsync keeps the base behaviour until
 * RedirectParameterForResult or RedirectSendDataParameterForResult stores another reader in
 * RequestAsStringAsyncDelegate, and the last one called before the request wins. The setters
 * return the client for chaining, as in new TorritiaHttpClient(condition).Get().SetAppliId().
 */
using Core.Extensions;
using Core.Net;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Domain.BL.Api.Torritia
{
    /// <summary>
    /// torritiaAPI用のHttpClientラッパー
    /// </summary>
    public class TorritiaHttpClient : HttpClientWrapper<TorritiaHttpClient>
    {
        /// <summary>
        /// HTTPリクエストで返却する文字列の処理
        /// </summary>
        protected Func<CancellationToken, Task<string>> RequestAsStringAsyncDelegate;

        public TorritiaHttpClient(IHttpCondition condition) : base(condition)
        {
        }

        public TorritiaHttpClient SetAppliId()
        {
            // Adds the configured app ID as the app_id parameter of the request condition.
            this.condition.Parameters.Add("app_id", Resolver.AppConfig.AppId);
            return this;
        }

        public async Task<Uri> RequestAsRedirectUriAsync(CancellationToken ct = default(CancellationToken))
        {
            // The flag is set before ExecuteRequestAsync so this request runs in redirect mode;
            // the result is the response's Location header, not its body.
            this.IsRedirectResponse = true;
            var response = await this.ExecuteRequestAsync(ct);
            return response.Headers.Location;
        }

        /// <summary>
        /// リダイレクトURLのクエリパラメータから取得したJson文字列を返す
        /// </summary>
        /// <remarks>
        /// 結果もJson形式である場合にのみ、このメソッドを利用してください
        /// </remarks>
        private async Task<string> RequestAsJsonStringByRedirectUrlParamAsync(CancellationToken ct = default(CancellationToken))
        {
            return (await this.RequestAsRedirectUriAsync(ct)).ParseQueryToJson();
        }

        /// <summary>
        /// リダイレクトURLのクエリパラメータから取得した「send_data」を返す
        /// </summary>
        /// <remarks>
        /// 戻りはJson・JsonEncode済みの文字列など、サーバ指定の
        /// 何らかのデータ形式である事が保障されているのでこれを利用してください
        /// </remarks>
        private async Task<string> RequestAsJsonStringByRedirectUrlSendDataAsync(CancellationToken ct = default(CancellationToken))
        {
            string sendData;
            if ((await this.RequestAsRedirectUriAsync(ct)).ParseQuery().TryGetValue("send_data", out sendData))
            {
                return sendData;
            }

            // A redirect without send_data yields an empty string rather than an error.
            return string.Empty;
        }

        /// <summary>
        /// リクエスト結果をリダイレクトURLから取得されたクエリパラメータから返すようにします。
        /// </summary>
        /// <remarks>
        /// 結果がJsonである場合ににのみ、Task系のリクエストメソッドとともに利用してください。
        /// デフォルトの挙動から変更したい場合は、リクエスト実行前に必ず呼び出してください。
        /// </remarks>
        public TorritiaHttpClient RedirectParameterForResult()
        {
            // The delegate is read when RequestAsStringAsync runs, so it must be set before that
            // call to take effect.
            this.RequestAsStringAsyncDelegate = this.RequestAsJsonStringByRedirectUrlParamAsync;
            return this;
        }

        /// <summary>
        /// リクエスト結果をリダイレクトされたURLから取得「send_data」キーの値として返すようにします。
        /// </summary>
        /// <remarks>
        /// send_dataキーの値はエンコード済みだと保障されているため、
        /// 文字列結果を返すUrlParamsで応答するサーバの処理において、
        /// 何らかのエンコードが施されていると保障されている場合に、このメソッドを利用してください。
        /// デフォルトの挙動から変更したい場合は、リクエスト実行前に必ず呼び出してください。
        /// </remarks>
        public TorritiaHttpClient RedirectSendDataParameterForResult()
        {
            this.RequestAsStringAsyncDelegate = this.RequestAsJsonStringByRedirectUrlSendDataAsync;
            return this;
        }

        /// <summary>
        /// HTTPリクエストで返却する文字列を非同期で返す
        /// </summary>
        /// <param name="ct">キャンセルトークン</param>
        public override async Task<string> RequestAsStringAsync(CancellationToken ct = default(CancellationToken))
        {
            // Null means neither redirect mode was chosen, so the body is read as usual.
            if (this.RequestAsStringAsyncDelegate == null)
            {
                return await base.RequestAsStringAsync(ct);
            }

            return await this.RequestAsStringAsyncDelegate(ct);
        }
    }
}
