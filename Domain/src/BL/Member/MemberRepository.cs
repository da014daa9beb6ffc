/*
 * Member session calls against the Torritia API: checking the session, creating a new member and
 * restoring one. Each call builds a condition for its endpoint, POSTs it with SetAppliId, and
 * passes the body to TorritiaApiSerializer.DeserializeAndEnsureStatus. Create and restore also
 * send the device identifier keys and read the login session id from the cookies the client
 * received.
 */
namespace Domain.BL.Member
{
    using System.Threading;
    using System.Threading.Tasks;
    using System.Net;
    using System;
    using System.Linq;
    using System.Globalization;

    using Domain.BL.Api.Torritia;

    class MemberRepository
    {
        public async Task<MemberStatus> FindAsync(CancellationToken ct = default(CancellationToken))
        {
            var condition = TorritiaHttpConditionFactory.Create("session_check");
            condition.Parameters.Add("call_kind", "0");

            var client = new TorritiaHttpClient(condition);
            var responseString = await client.Post().SetAppliId().RequestAsStringAsync(ct);
            return TorritiaApiSerializer.DeserializeAndEnsureStatus<MemberStatus>(responseString);
        }

        public async Task<CreateMemberResponse> CreateAsync(CancellationToken ct = default(CancellationToken))
        {
            var condition = TorritiaHttpConditionFactory.Create("gameStartRequest");
            condition.Parameters
                .Add("phone_identifier_key", Resolver.VLinkService.GetVIDForIdentifierKey())
                .Add("idfv_key", Resolver.Device.IDFV)
                .Add("vlink_key", Resolver.VLinkService.GetVIDForVlinkKey());

            var client = new TorritiaHttpClient(condition).Post().SetAppliId();
            // The request goes through Resolver.CreateTorritiaHttpClientResultGetter; create uses
            // GetAsync while restore uses GetFromSendDataAsync.
            var responseString = await Resolver.CreateTorritiaHttpClientResultGetter(client, ct).GetAsync();
            // The start time is recorded before the body is checked, so it is set even when
            // deserialization then throws. Its format has no space between date and hour.
            GameRegistry.Player.AppStartTime = DateTime.Now.ToString("yyyy-MM-ddHH:mm:ss", new CultureInfo("en-US"));
            var response = TorritiaApiSerializer.DeserializeAndEnsureStatus<CreateMemberResponse>(responseString);
            // TopUrl arrives percent-encoded, so "%2F" becomes "/". A null TopUrl makes
            // UnescapeDataString throw.
            response.TopUrl = Uri.UnescapeDataString(response.TopUrl);
            // Read after the request has completed so the response cookies are present. First
            // throws InvalidOperationException when no JSG_LOGIN_SESSION cookie came back.
            response.LoginId = client.GetCookies().OfType<Cookie>().First(c => c.Name == "JSG_LOGIN_SESSION").Value;
            return response;
        }

        public async Task<RestoreMemberResponse> RestoreAsync(CancellationToken ct = default(CancellationToken))
        {
            var condition = TorritiaHttpConditionFactory.Create("recovery_request");
            condition.Parameters
                .Add("phone_identifier_key", Resolver.VLinkService.GetVIDForIdentifierKey())
                .Add("idfv_key", Resolver.Device.IDFV)
                .Add("vlink_key", Resolver.VLinkService.GetVIDForVlinkKey());

            var client = new TorritiaHttpClient(condition).Post().SetAppliId();
            var responseString = await Resolver.CreateTorritiaHttpClientResultGetter(client, ct).GetFromSendDataAsync();
            var response = TorritiaApiSerializer.DeserializeAndEnsureStatus<RestoreMemberResponse>(responseString);
            // Checked before TopUrl and the cookie are touched, so a missing record fails with
            // FailedToRestoreException rather than a null-argument or missing-cookie error.
            if (!response.Exists) throw new FailedToRestoreException();
            response.TopUrl = Uri.UnescapeDataString(response.TopUrl);
            response.LoginId = client.GetCookies().OfType<Cookie>().First(c => c.Name == "JSG_LOGIN_SESSION").Value;
            return response;
        }
    }
}
