/*
 * Calls Domain and Core types directly and asserts on what they return or throw. The client test
 * points them at a local HTTP listener, and the preference test first sets a data folder through
 * TestDevice.
 */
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
    /// store's removal and the JS API's nativeapp JSON.
    /// </summary>
    public class DomainRulesTests
    {
        [Fact]
        public async Task TorritiaClientReadsTheRedirectQueryAndItsSendData()
        {
            // send_data holds JSON, which is escaped into the redirect's query. The Post chain
            // must hand that JSON back unescaped, so that pop_up_id [3,4] reads as PopupIdList.
            var sendData = "{\"status\":0,\"pop_up_id\":[3,4]}";
            using (var listener = LocalListener.Redirect($"http://torritia/pop_up_request?status=0&name=a%20b&send_data={Uri.EscapeDataString(sendData)}"))
            {
                // Read as parameters, the redirect's query becomes one JSON object, and name's %20
                // must come back as a space.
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
            // A status of 3 in the answer must throw, and the exception must carry
            // InvalidUserDataError.
            var e = Assert.Throws<TorritiaApiStatusException>(() => TorritiaApiSerializer.DeserializeAndEnsureStatus<PopupList>("{\"status\":3}"));
            Assert.Equal(TorritiaApiStatus.InvalidUserDataError, e.Status);
        }

        [Fact]
        public async Task RemovingAllPreferencesLeavesOnlyNewOnes()
        {
            TestDevice.UseDataFolder();
            await PreferenceIO.Instance.SaveAsync(new PopupShow { LastShowTime = DateTime.Now });
            // After RemoveAllAsync, Resolve gives null and ResolveOrNew gives a new object with no
            // LastShowTime, so nothing of the saved one is left.
            await PreferenceIO.Instance.RemoveAllAsync();
            Assert.Null(await PreferenceIO.Instance.ResolveAsync<PopupShow>());
            Assert.Null((await PreferenceIO.Instance.ResolveOrNewIfNotExist<PopupShow>()).LastShowTime);
        }

        [Fact]
        public async Task JsApiRefusesNativeappJsonWithBadParams()
        {
            // A Bgm Play given only a volume must answer ParamError, and the built script must
            // still call NativeApi.finally.
            var json = Uri.EscapeDataString("{\"control\":\"Bgm\",\"action\":\"Play\",\"params\":{\"volume\":0.5}}");
            var badParams = new JsApiController(new Uri($"http://contents.example/mypage/top?nativeapp={json}"));
            Assert.Equal(JsApiStatusCode.ParamError, (await badParams.ExecuteAsync()).Status);
            Assert.Contains("NativeApi.finally", badParams.BuildResponseScript());
        }
    }
}
