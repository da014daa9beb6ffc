/*
 * Decodes an app-scheme URL into a service name, a JSON parameter string and an optional callback
 * name, then runs the matching service and builds the reply script. The constructor reads either a
 * nativeapp JSON query value or the URL host, first path segment and params/callback query values.
 * ExecuteAsync creates a fresh service for the name, stores its response, and converts every
 * exception into an error response. BuildResponseScript reads that stored response, so it must run
 * after ExecuteAsync has completed.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Core.Extensions;
using Domain.BL.Cache;
using Domain.BL.Charge;
using Domain.BL.Footer;
using Domain.BL.JsApi.Service;
using Domain.BL.Location;
using Domain.BL.Notification.Local;
using Domain.BL.Sound;
using Domain.BL.ResourceDownload;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace Domain.BL.JsApi
{
    /// <summary>
    /// URI Scheme Controller
    /// </summary>
    public class JsApiController
    {
        #region UrlMap

        /// <summary>
        /// Maps service names to types; lookup ignores case, so a name built from a lowercase host
        /// such as "bgm" plus "Play" still finds BgmPlay. Each type needs a parameterless
        /// constructor because ExecuteAsync creates it with Activator.
        /// </summary>
        static readonly Dictionary<string, Type> serviceMap = new Dictionary<string, Type>(StringComparer.CurrentCultureIgnoreCase)
        {
            { "ProductItemLoadDetails", typeof(ProductLoadService) },

            { "FooterOrder", typeof(FooterService)},

            // 音楽
            { "BgmPlay", typeof(BgmPlayService) },
            { "BgmStop", typeof(BgmStopService) },
            { "BgmSetVolume", typeof(BgmSetVolumeService) },

            { "SePlay", typeof(SePlayService) },
            { "SeStop", typeof(SeStopService) },
            { "SeSetVolume", typeof(SeSetVolumeService) },

            { "VoicePlay", typeof(VoicePlayService) },
            { "VoiceStop", typeof(VoiceStopService) },
            { "VoiceSetVolume", typeof(VoiceSetVolumeService) },


            { "ResourceDownload", typeof(ResourceDownloadService)},

            { "BrowserLaunch", typeof(BrowserLaunchService)},

            { "ImageSave", typeof(ImageSaveService) },

            { "MoviePlay", typeof(MoviePlayService)},

            { "CacheClear", typeof(CacheClearService) },

            // ポップアップ通知
            { "LocalNotificationSet", typeof(LocalNotificationSetService) },
            { "LocalNotificationCancel", typeof(LocalNotificationCancelService) },
            { "UserOptionNotify", typeof(UserOptionNotifyService) },
            { "NotificationSettingChange", typeof(NotificationSettingChangeService) },

            { "LocationRegister", typeof(LocationRegisterService) },

            { "SupportOpen", typeof(SupportOpenService) },

            { "AdvertisingAdjustTrackEvent", typeof(AdvertisingAdjustTrackEventService)},
        };
        #endregion

        readonly string serviceKey;
        readonly Uri url;
        readonly string jsonParameter;
        readonly string callbackFunctionName;

        public IJsApiResponse response { get; private set; }

        public JsApiController(Uri url)
        {
            this.url = url;

            // JSONバリエーションは考えず、URLのパラメータ、NativeApp向けURLのパラメータの2パターンのサービスを動作させる形とする。

            var query = url.ParseQuery();

            // A nativeapp query value takes priority; otherwise the name is host plus the first
            // path segment, and any further segments are ignored.
            var uriContents = query.ContainsKey("nativeapp")
                              ? BuildByJson(query["nativeapp"])
                              : BuildByUrl(url.Host, url.Segments.Length > 1 ? url.Segments[1] : string.Empty, query);

            // An absent params value becomes an empty string, which services that parse JSON fail
            // on, yielding an Error response; the callback may stay null, which the script builder
            // treats as none.
            serviceKey = uriContents.Item1.Trim();
            jsonParameter =  uriContents.Item2?.Trim() ?? string.Empty;
            callbackFunctionName = uriContents.Item3?.Trim();
        }

        Tuple<string,string,string> BuildByUrl(string control, string action, Dictionary<string, string> query)
        {
            var name = $"{control}{action}".Replace("/", "");  // /はAndroidに入ってこれない
            string parameter = null;
            query.TryGetValue("params", out parameter);

            string callback = null;
            query.TryGetValue("callback", out callback);

            return new Tuple<string,string,string>(name, parameter, callback);
        }

        Tuple<string, string, string> BuildByJson(string json)
        {
            var jsonObject = Newtonsoft.Json.Linq.JObject.Parse(json);
            // The JSON must contain control, action and params, and this path never supplies a
            // callback, so replies carry no callback arguments.
            var name = jsonObject["control"].ToString() + jsonObject["action"].ToString();
            var parameter = jsonObject["params"].ToString();
            var callback = string.Empty;

            return new Tuple<string, string, string>(name, parameter, callback);
        }

        /// <summary>
        /// あらかじめ登録されたURLスキーム、もしくはローカルのパスを呼び出す
        /// </summary>
        public async Task<IJsApiResponse> ExecuteAsync()
        {
            try
            {
                // An unknown name makes the indexer throw KeyNotFoundException, which the general
                // catch below reports as Error with that message.
                var service = Activator.CreateInstance(serviceMap[serviceKey]) as IJsApiService;

                // A mapped type that does not implement IJsApiService yields null from the as
                // cast.
                if (service == null)
                {
                    throw new InvalidOperationException(string.Format("Api service is not found! Api=[{0}]", serviceMap[serviceKey].Name));
                }

                response = await service.ExecuteAsync(jsonParameter);

                // Services may leave Status unset to mean success; the script builder later needs
                // a value here.
                if (!response.Status.HasValue)
                {
                    response.Status = JsApiStatusCode.Success;
                }
            }
            catch (JsApiException e)
            {
                // A JsApiException keeps the status it was thrown with, so services can report
                // codes other than Error.
                response = new JsApiErrorResponse(e);
            }
            catch (Exception e)
            {
                response = new JsApiErrorResponse(e, JsApiStatusCode.Error);
            }

            // The result is also stored in response, which BuildResponseScript passes to the
            // script builder.
            return response;
        }

        /// <summary>
        /// コールバック用Script作成
        /// </summary>
        /// <returns></returns>
        public string BuildResponseScript()
        {
            return new JsApiCallbackScriptBuilder(url, response, callbackFunctionName).Build();
        }
    }

    /// <summary>
    /// Error response whose Message is shown by the page's NativeApi.error; Contents stay an empty
    /// list.
    /// </summary>
    internal class JsApiErrorResponse : IJsApiResponse
    {
        public string Message { get;}

        public JsApiErrorResponse(string message, JsApiStatusCode status = JsApiStatusCode.Error)
        {
            Message = message;
            Status = status;
        }

        public JsApiErrorResponse(Exception e, JsApiStatusCode status = JsApiStatusCode.Error)
            :this(e.Message, status)
        {
        }

        /// <summary>
        /// Chains through the Exception constructor, passing the exception's own Status instead of
        /// the default Error.
        /// </summary>
        public JsApiErrorResponse(JsApiException e)
            :this(e, e.Status)
        {
        }

        public List<object> Contents { get; set; } = new List<object>();

        public JsApiStatusCode? Status { get; set; }
    }

}
