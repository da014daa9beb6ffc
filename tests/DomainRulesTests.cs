using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using Core.Net;
using Domain.BL.Api.Torritia;
using Domain.BL.JsApi;
using Domain.BL.Notice;
using Domain.BL.Preference;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Rules of Domain and Core that need no device: the torritia answer reading, the preference
    /// store and the JS API's URL parsing and callback script.
    /// </summary>
    public class DomainRulesTests
    {
        [Fact]
        public async Task TorritiaClientReadsTheRedirectQueryAndItsSendData()
        {
            var sendData = "{\"status\":0,\"pop_up_id\":[3,4]}";
            using (var listener = LocalListener.Redirect($"http://torritia/pop_up_request?status=0&name=a%20b&send_data={Uri.EscapeDataString(sendData)}"))
            {
                var asJson = await new TorritiaHttpClient(new HttpCondition(listener.Uri)).RedirectParameterForResult().RequestAsStringAsync();
                Assert.Contains("\"name\":\"a b\"", asJson);

                var answer = await new TorritiaHttpClient(new HttpCondition(listener.Uri)).Post().RedirectSendDataParameterForResult().RequestAsStringAsync();
                var popups = TorritiaApiSerializer.DeserializeAndEnsureStatus<PopupList>(answer);
                Assert.Equal(new[] { 3, 4 }, popups.PopupIdList);
            }
        }

        [Fact]
        public void TorritiaSerializerRefusesAnErrorStatus()
        {
            var e = Assert.Throws<TorritiaApiStatusException>(() => TorritiaApiSerializer.DeserializeAndEnsureStatus<PopupList>("{\"status\":3}"));
            Assert.Equal(TorritiaApiStatus.InvalidUserDataError, e.Status);
        }

        [Fact]
        public async Task PreferencesAreSavedLoadedAndRemoved()
        {
            TestDevice.UseDataFolder();
            var shown = new DateTime(2026, 1, 2, 3, 4, 5);
            await PreferenceIO.Instance.SaveAsync(new PopupShow { LastShowTime = shown });
            Assert.Equal(shown, (await PreferenceIO.Instance.ResolveAsync<PopupShow>()).LastShowTime);

            await PreferenceIO.Instance.RemoveAllAsync();
            Assert.Null(await PreferenceIO.Instance.ResolveAsync<PopupShow>());
            Assert.Null((await PreferenceIO.Instance.ResolveOrNewIfNotExist<PopupShow>()).LastShowTime);
        }

        [Fact]
        public async Task JsApiAnswersSuccessUnknownCommandAndBadParams()
        {
            var success = new JsApiController(new Uri("appcall://cache/clear?callback=cb"));
            Assert.Equal(JsApiStatusCode.Success, (await success.ExecuteAsync()).Status);
            Assert.Contains("NativeApi.success('appcall://cache/clear?callback=cb', 'cb', [])", success.BuildResponseScript());

            var unknown = new JsApiController(new Uri("appcall://no/such?callback=cb"));
            Assert.Equal(JsApiStatusCode.Error, (await unknown.ExecuteAsync()).Status);
            Assert.Contains("NativeApi.error('appcall://no/such?callback=cb', 1,", unknown.BuildResponseScript());

            var json = Uri.EscapeDataString("{\"control\":\"Bgm\",\"action\":\"Play\",\"params\":{\"volume\":0.5}}");
            var badParams = new JsApiController(new Uri($"http://contents.example/mypage/top?nativeapp={json}"));
            Assert.Equal(JsApiStatusCode.ParamError, (await badParams.ExecuteAsync()).Status);
            Assert.Contains("NativeApi.finally", badParams.BuildResponseScript());
        }
    }
}
