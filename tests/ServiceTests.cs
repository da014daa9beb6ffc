/*
 * Exercises the app's Android services in process, starting the app through TestDevice.StartApp
 * before each test. Tests that need a logged-in player first save member play data, then drive
 * charge reflection, purchase receipt, signature checks, cookie storage, error reporting and the
 * JS API sound call. TestDevice.Shown collects the lines the app logs or shows while an action
 * runs, so assertions match against that text. Tests that register handlers, set bought data or
 * play music undo it afterwards so later tests start from a clean state.
 */
using System;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Android.Runtime;
using Core.Net;
using Domain;
using Domain.BL.Charge;
using Domain.BL.Error;
using Domain.BL.JsApi;
using Domain.BL.Member;
using Domain.BL.Sound;
using Service.Droid.Charge;
using Service.Droid.Charge.InAppBilling;
using Service.Droid.User;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The Android side, in process: the Application's services, and the charge and sound rules
    /// that run on them.
    /// </summary>
    public class ServiceTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test method, so the app is started before each
        /// test.
        /// </summary>
        public ServiceTests()
        {
            TestDevice.StartApp();
        }

        /// <summary>
        /// Saves play data as if a member had just been created, with a top URL under the contents
        /// URL; the reflector test needs this for its success path.
        /// </summary>
        static async Task BecomeMember()
        {
            await GameRegistry.SavePlayDataAsync(new CreateMemberResponse
            {
                SnsId = "100001",
                TopUrl = new Uri(Resolver.AppConfig.ContentsUrl, "mypage/top").AbsoluteUri,
                LoginId = "session",
            });
        }

        /// <summary>
        /// Overrides only SimOperator so TelephoneService can be checked against fixed operator
        /// codes without a real SIM.
        /// </summary>
        class Carrier : DeviceService
        {
            readonly string sim;

            public Carrier(string sim)
            {
                this.sim = sim;
            }

            protected override string SimOperator => sim;
        }

        [Fact]
        public void DeviceServiceNamesTheCarrierAndScalesTheContents()
        {
            // The subclass cases show the mapping rules: a known code maps to a name, an empty
            // code gives "unknown", and an unmapped code is returned unchanged.
            Assert.Equal("docomo", Resolver.Device.TelephoneService);
            Assert.Equal("au", new Carrier("44070").TelephoneService);
            Assert.Equal("unknown", new Carrier("").TelephoneService);
            Assert.Equal("31099", new Carrier("31099").TelephoneService);
            // InitialScale is the screen width as a percentage of a 320-wide layout, so a width of
            // 640 gives 640 / 320.0 * 100 = 200.
            Assert.Equal(Resolver.Device.ScreenWidth / 320.0 * 100, Resolver.Device.InitialScale);
        }

        [Fact]
        public void CookieServiceSetsGetsAndRemovesCookies()
        {
            var cookies = Resolver.WebViewCookieService;
            var site = new Uri("http://pf.gameplatform.example/app/");
            // Clearing first keeps cookies from earlier tests out of the ordered comparison below.
            cookies.RemoveAllCookie();
            cookies.SetCookie(site, new Cookie("JSG_LOGIN_SESSION", "s1"));
            // Cookies added through DomainCookies are set for the same site, so both appear for it
            // and none appear for the contents URL.
            var domainCookies = new DomainCookies(site);
            domainCookies.Add(new Cookie("other", "2"));
            cookies.SetCookie(domainCookies);

            Assert.Equal(new[] { "JSG_LOGIN_SESSION=s1", "other=2" }, cookies.GetCookies(site).Select(c => $"{c.Name}={c.Value}"));
            Assert.Empty(cookies.GetCookies(Resolver.AppConfig.ContentsUrl));
            cookies.RemoveAllCookie();
            Assert.Empty(cookies.GetCookies(site));
        }

        [Fact]
        public async Task ErrorsAreLoggedAndReported()
        {
            var shown = await TestDevice.Shown(() =>
            {
                // A handled error is logged and reported as a warning, while the unhandled path is
                // only expected in the log.
                ErrorHandler.Handle(new InvalidOperationException("broken"));
                AndroidEnvironment.UnhandledException(new InvalidOperationException("unhandled"));
                return Task.CompletedTask;
            });
            Assert.Contains("[log] E/CAUGHT ERROR: System.InvalidOperationException: broken", shown);
            Assert.Contains("[insights] report Warning: InvalidOperationException: broken", shown);
            Assert.Contains("[log] E/UNHANDLED ERROR: System.InvalidOperationException: unhandled", shown);
        }

        [Fact]
        public async Task ReflectorSendsThePurchaseAndGivesTheServersCallback()
        {
            await BecomeMember();
            var request = new ChargeRequest { ChargeId = "c1", ProductId = AppSettings.ProductId + ".item001", ListId = "1" };
            var purchase = new Purchase { ProductId = request.ProductId, DeveloperPayload = "c1", PurchaseToken = "token", Signature = "signature" };

            // An OK status with a purchase makes reflection succeed, and the callback is the
            // complete page with the charge id as u_charge_info_id.
            var reflection = await new ChargeReflector(new ChargeRequestResponse(request, ChargeRequestStatus.OK, 0, purchase)).ReflectAsync();
            Assert.True(reflection.IsSuccessful);
            Assert.Equal(new Uri(Resolver.AppConfig.ContentsUrl, "charge/complete?u_charge_info_id=c1"), reflection.CallbackUrl);

            // An Error status with code 6 and no purchase sets ShouldConfirmStoreCacheOnError, and
            // reflecting it fails with the configured cancel-or-error URL.
            var failed = new ChargeReflector(new ChargeRequestResponse(request, ChargeRequestStatus.Error, 6));
            Assert.True(failed.ShouldConfirmStoreCacheOnError);
            var failure = await failed.ReflectAsync();
            Assert.False(failure.IsSuccessful);
            Assert.Equal(Resolver.ChargeConfig.CancelOrErrorUrl, failure.CallbackUrl);
        }

        [Fact]
        public async Task APurchaseWhoseSignatureFailsIsNotAccepted()
        {
            var request = new ChargeRequest { ChargeId = "c2", ProductId = AppSettings.ProductId + ".item002", ListId = "2" };
            var received = new TaskCompletionSource<IChargeReflector>();
            // TrySetResult ignores any later response, so only the first reflector received is
            // awaited.
            EventHandler<ChargeReceiveResponseEventArgs> receive = (s, e) => received.TrySetResult(e.ChargeReflector);
            Resolver.ChargeRequestService.OnReceiveResponse += receive;
            // The bought data carries a signature the billing key did not sign, so the service
            // reports the response as user-canceled and unsuccessful instead of accepting the
            // purchase.
            Com.Android.Vending.Billing.BillingStandIn.SetBought($"{{\"productId\":\"{request.ProductId}\",\"developerPayload\":\"c2\",\"purchaseToken\":\"t\"}}", "bm90IGEgc2lnbmF0dXJl");
            try
            {
                var shown = await TestDevice.Shown(() => Resolver.ChargeRequestService.RequestAsync(request));
                Assert.Contains("[billing] bought", shown);
                var reflector = await received.Task;
                Assert.True(reflector.IsUserCanceled);
                Assert.False(reflector.IsSuccessful);
            }
            finally
            {
                // Clearing the bought data and removing the handler keeps this purchase from
                // reaching later tests.
                Com.Android.Vending.Billing.BillingStandIn.SetBought(null, null);
                Resolver.ChargeRequestService.OnReceiveResponse -= receive;
            }
        }

        [Fact]
        public void SignatureCheckAcceptsOnlyWhatTheKeySigned()
        {
            using (var rsa = System.Security.Cryptography.RSA.Create(2048))
            {
                // The public key is exported as Base64 SubjectPublicKeyInfo and the data is signed
                // with SHA1 and PKCS#1 padding, the form VerifyPurchase is given here.
                var key = Convert.ToBase64String(rsa.ExportSubjectPublicKeyInfo());
                var data = "{\"productId\":\"item\"}";
                var signature = Convert.ToBase64String(rsa.SignData(System.Text.Encoding.UTF8.GetBytes(data), System.Security.Cryptography.HashAlgorithmName.SHA1, System.Security.Cryptography.RSASignaturePadding.Pkcs1));
                Assert.True(Security.VerifyPurchase(key, data, signature));
                // Altering the data, or checking against a different key, must each make
                // verification fail.
                Assert.False(Security.VerifyPurchase(key, data.Replace("item", "other"), signature));
                Assert.False(Security.VerifyPurchase(Service.Droid.Config.ChargeConfig.BillingPublicKey, data, signature));
            }
        }

        [Fact]
        public async Task SoundEffectSetsTheBgmVolumeInPercent()
        {
            // Playing background music starts at full volume, 1.
            await BgmPlayer.Instance.Play("bgm01");
            Assert.Equal(1f, BgmPlayer.Instance.CurrentVolume);

            // The appcall URL carries JSON in its params query; bgmVolume is a percentage, so 50
            // sets the volume to 50 / 100 = 0.5f.
            await new JsApiController(new Uri("appcall://se/play?params=" + Uri.EscapeDataString("{\"audioName\":\"se01\",\"bgmVolume\":50}"))).ExecuteAsync();
            Assert.Equal(0.5f, BgmPlayer.Instance.CurrentVolume);
            // Stopping keeps the shared BgmPlayer instance from carrying its playback and volume
            // into later tests.
            BgmPlayer.Instance.Stop();
        }
    }
}
